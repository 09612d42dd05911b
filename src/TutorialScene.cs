/*
 * Tutorial scenes numbered 1 to 17, covering login, download, three battles with results, gacha,
 * my page, missions and deck making, and then TutorialEnd jumps to 99.
 */
namespace DRADELOR {
    public enum TutorialScene {
        LineLogin       = 1,
        DownloadConfirm = 2,
        Download        = 3,
        Battle1         = 4,
        MyPage1         = 5,
        GachaBefore     = 6,
        GachaEffect     = 7,
        GachaAfter      = 8,
        MyPage2         = 9,
        NormalMission1  = 10,
        DeckMaking      = 11,
        Battle2         = 12,
        Battle2Result   = 13,
        NormalMission2  = 14,
        Battle3         = 15,
        Battle3Result   = 16,
        NormalMission3  = 17,
        TutorialEnd     = 99,
    }
}
