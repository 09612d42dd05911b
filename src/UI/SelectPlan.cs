namespace DRADELOR.UI {
    /// <summary>
    /// Plans of one unit or ship chosen for the EX point exchange: how many, and the EX points each
    /// one is worth.
    /// </summary>
    public class SelectPlan {
        public SelectPlan(int id, int count, int unitPrice) {
            ID = id;
            Count = count;
            UnitPrice = unitPrice;
        }

        public int ID { get; private set; }
        public int Count { get; private set; }
        public int UnitPrice { get; private set; }
    }
}
