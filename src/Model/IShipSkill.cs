/*
 * Display data for a ship skill: name, description and icon ID.
 */
namespace DRADELOR.Model {
    public interface IShipSkill {
        string   Name        { get; }
        string   Description { get; }
        int      IconID      { get; }
    }

}
