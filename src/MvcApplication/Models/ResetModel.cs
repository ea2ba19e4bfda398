namespace MvcApplication.Models
{
    /// <summary>
    /// The reset of the database: sample is set when sample data is to be added.
    /// </summary>
    public class ResetModel
    {
        public bool sample { get; set; }
    }
}
