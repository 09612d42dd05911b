namespace DRADELOR.Battle {
    /// <summary>A place on the battle field that an ICellContent stands in; the slice reads nothing of it.</summary>
    public class Cell {
    }
}
