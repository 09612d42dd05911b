/*
 * My page sections, numbered from 0: load, main, achievements and presents.
 */
namespace DRADELOR.MyPage {
	public enum Section {
		Load = 0,
		Main = 1,
		Achievement = 2,
		Present = 3,
	}
}
