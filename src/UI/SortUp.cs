/*
 * Sort direction values: None 0, Up 1, Down 2.
 */
namespace DRADELOR.UI{
	//並び替えの昇順、降順を数値化します
	public enum SortUp{
		None =0,
		Up   =1,
		Down =2
	}


}
