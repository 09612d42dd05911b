/*
 * A from/to time pair held as strings, listed in FeaturedResource.free_time.
 */
namespace DRADELOR.DTO {
	public struct free_time {
		public string from_time;
		public string to_time;
	}
}
