/*
 * Internal action for a shop's positive button: open the coin shop or dia shop, disable, or
 * purchase.
 */
namespace DRADELOR.Shop{
	internal enum PositiveBtnAct{
		OPEN_COINSHOP	= 0,
		OPEN_DIASHOP	= 1,
		DISABLE			= 2, 
		PURCHASE		= 3
	}
}
