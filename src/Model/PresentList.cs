namespace DRADELOR.Model
{
    /// <summary>
    /// The presents of the page on screen; Update(t_user_present_box[]) replaces them.
    /// </summary>
    public class PresentList : CustomList<Present>
    {
        public void Clear()
        {
            list.Clear();
        }
    }
}
