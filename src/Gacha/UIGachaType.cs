/*
 * Gacha types for the UI, whose explicit values do not follow declaration order.
 */
namespace DRADELOR.Gacha {

    public enum UIGachaType {
        NORMAL_GACHA = 2, //ノーマルガチャ　2　
        UNIT_GACHA = 1, //ユニットガチャ　1
        EVENT_GACHA = 3,      // 3	イベントガチャ
        NONE = 4,            //ガチャタイプなし
    }

}
