/*
 * Log entry with a command, a timestamp string and a message of any type.
 */
namespace ValraNia.Models
{
    /// <summary>
    /// LogModel
    /// </summary>
    public class LogModel
    {
        public string cmd { get; set; }
        public string datetime { get; set; }
        public object message { get; set; }
    }
}
