/*
 * Ad targeting gender for MATSDK: unknown, male or female.
 */
namespace MATSDK {
	public enum MATAdGender{
        UNKNOWN = 0, MALE = 1, FEMALE = 2
    }
}
