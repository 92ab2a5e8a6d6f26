/*
 * Carries an error code, message and text; the code is write-only and defaults to -1.
 */
namespace Solnedor.Prt.Common
{
    public class DFResult
    {
        public int error { set { _error = value; } }
        int _error = -1;
        public string errorMessage { get; set; } = "Unknown error";
        public string errorText { get; set; } = "";
    }
}
