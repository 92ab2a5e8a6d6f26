/*
 * Holds an error code, message and string data, which default to an unknown-error failure until
 * set.
 */
namespace Solnedor.Prt.WebApiClientTypes
{
    public class RequestWebResult
    {
        public int error = -1;
        public string errorMessage = "Unknown error";
        public string data = "";
    }
}
