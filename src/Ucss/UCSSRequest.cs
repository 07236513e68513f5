/*
 * Carries one service request's URL, transaction id, error and timeout callbacks, timeout and try
 * count.
 */
namespace Ucss
{
    using Ucss.Common;
    using ICSharpCode.SharpZipLib.Zip;

    public class UCSSRequest
    {
        public string url;
        public string transactionId;
        public EventHandlerServiceError onError;
        public EventHandlerServiceTimeOut onTimeOut;
        public int timeOut;
        public int tries;
    }
}
