// Stands in for the UCSS networking asset's callback delegates that src/Ucss/UCSSRequest.cs names.
namespace Ucss.Common
{
	public delegate void EventHandlerServiceError(string error, string transactionId);
	public delegate void EventHandlerServiceTimeOut(string transactionId);
}
