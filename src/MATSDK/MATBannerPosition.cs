/*
 * Banner placement for MATSDK ads: bottom center or top center.
 */
namespace MATSDK {
	public enum MATBannerPosition{
    	BOTTOM_CENTER = 0, TOP_CENTER = 1
	}
}
