namespace DRADELOR.DTO{
    // 課金デイバフ券 (コイン顔パス展開ボタン) コイン１０００万所持等
    // OPENAPI_FMT_PASS_BOOK
    // API_SPEC.xlsx >> 課金デバフ券情報取得API >> 
    public struct pass_book {
        /// <summary>
        /// Paid and free balances are kept apart, as in the player status.
        /// </summary>
        public int diamond_paid;
        public int diamond_free;
        public int coin_paid;
        public int coin_free;
    }

}
