/*
 * Holds a form's identifier and name, both as strings.
 */
namespace Dravitec.Models
{
    class FormModel
    {
        public string FormID { get; set; }
        public string FormName { get; set; }
    }
}
