/*
 * User option settings as one integer per channel (LINE messages, sound, BGM and three push
 * notifications) plus a language string.
 */
namespace DRADELOR.DTO {
    public struct t_user_option {
        public int    line_message  ;	    // LINE
        public int    sound_effect  ;	    // 効果音
        public int    bgm           ;	    // BGM
        public int    push_stamina  ;	    // 行動回復通知
        public int    push_arena    ;	    // アリーナ回復通知
        public int    push_event    ;	    // イベント開催通知
        public string language      ;       // 言語選択
    }
}
