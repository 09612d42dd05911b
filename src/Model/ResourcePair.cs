namespace DRADELOR.Model
{
    /// <summary>
    /// An amount of one resource (reward, price, drop). The parameterless constructor is for
    /// rows read from JSON.
    /// </summary>
    public class ResourcePair
    {
        public ResourcePair()
        {
        }

        public ResourcePair(ResourceType resource_type, int resource_id, int amount)
        {
            this.resource_type = resource_type;
            this.resource_id = resource_id;
            this.amount = amount;
        }

        public ResourceType resource_type;
        public int resource_id;
        public int amount;

        string _name;

        /// <summary>The name sent with the row, else the master name of the resource.</summary>
        public string name
        {
            get { return _name ?? resource_type.GetName(resource_id); }
            set { _name = value; }
        }
    }
}
