/*
 * Carries an error code, message and string payload, which default to a failure state until set.
 */
namespace Solnedor.Prt.WebApiClientTypes
{
    public class DFTransport
    {
        public int error = -1;
        public string errorMessage = "Error";
        public string data = "";
    }
}
