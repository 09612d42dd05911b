/*
 * Per-user guidepost state: clear count, current progress, a status code using the values noted on
 * its field, and a description.
 */
namespace DRADELOR.DTO {
	public struct t_user_guidepost {
        public int      guidepost_id                    ;
        public int      cleared_count                   ; // 達成回数
        public int      progress_count                  ; // 現在の進捗・ステージ
        public int      status                          ; // 0:未開放,1:開放,2:受取済み,99:非表示
        public string     description                     ;
	}
}
