namespace DRADELOR.DTO {
    /// <summary>
    /// USER_STATUS テーブルの情報。
    /// まだテーブルにないものもここに保持している。
    /// </summary>
    public struct t_user_status {
        /// <summary>
        /// Main player record; paid currencies are totals here, unlike the split fields in
        /// pass_book.
        /// </summary>
        public int user_id           	;   // プレイヤーID(UID)。ゲーム引継ぎに使用
        public string name           	;   // ユーザ名
        public string image_url      	;   // 画像URL
        public int leader_ms_id      	;   // リーダーMSマスター ID
        public int age_type          	;   // デモグラ　年代
        public int lv                	;   // プレイヤーのLV
        public long exp              	;   // 経験値
        public int diamond           	;   // ダイヤ数
        public int coin              	;   // コイン数
        public string billing_first_date;   // 最初に課金を行った時間
        public string billing_last_date ;   // 最後に課金を行った時間
        /// <summary>
        /// Reset each month, like login_bonus_cnt.
        /// </summary>
        public int billing_monthly_price;   // この月の使い金
        public string install_date  	;   // アプリインストール日時
        /// <summary>
        /// Holds a TutorialScene value; 99 means the tutorial is finished.
        /// </summary>
        public int tutorial_scene    	;   // チュートリアルで最後に遊んだシーンセグメント
        public string tutorial_end_date ;   // チュートリアル終了時間
        /// <summary>
        /// Resets at the start of each month, so it counts login days within the month.
        /// </summary>
        public int login_bonus_cnt      ;   // ログイン日数（何日目か）。月初にリセット
        public string login_bonus_last_date;// 最後にログインボーナスを受け取った日時
        public int invite_cnt            ;  // ユーザ登録時に「招かれた側」としての招待コードの入力回数
        public int invite_flag           ;  // ユーザ登録時に「招く側」としての招待コードの入力回数
        public int option_push           ;  // プッシュ 通知の何か？
        public string created_at        	;   // 作成日時
        public string updated_at        	;   // 改修日時
        public string stamina_updated_at;   // スタミナ更新日時
        /// <summary>
        /// Latest stamina and SP snapshots; regenerate from the stamps rather than counting
        /// locally.
        /// </summary>
        public t_user_point latest_stamina;
        public t_user_point latest_sp     ;
        /// <summary>
        /// Remaining daily mission reward claims for this user.
        /// </summary>
        public int  daily_mission_openable_count ; // 個人 -> デイリーミッション報酬受け取り可能回数
        public string daily_mission_reset_last_date;//個人 -> 前回のデイリーミッションの最終使用可能日時
        public int    ex_pt;
    }
}
