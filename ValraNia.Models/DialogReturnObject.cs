/*
 * Holds a dialog result: which button was pressed plus an untyped value.
 */
namespace ValraNia.Models
{
    /// <summary>
    /// Dialog dialogReturnObject
    /// </summary>
    public class DialogReturnObject
    {
        public string pressed_button { get; set; }
        public object value { get; set; }
    }
}
