// Stand-in for Windows' WMI client (System.Management): the error WMI gives, here for a property it has no value for.
namespace System.Management
{
    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message)
        {
        }
    }
}
