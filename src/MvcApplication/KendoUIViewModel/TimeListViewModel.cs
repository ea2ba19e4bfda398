namespace MvcApplication.KendoUIViewModel
{
    /// <summary>
    /// A time record as the time list grid posts it back.
    /// </summary>
    public class TimeListViewModel
    {
    }
}
