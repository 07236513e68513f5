/*
 * Passes a transport through unchanged; subclasses can override GetTransport to wrap it.
 */
namespace Thrift.Transport
{
    public class TTransportFactory
    {
        public TTransportFactory()
        {
        }

        public virtual TTransport GetTransport(TTransport trans)
        {
            return trans;
        }
    }
}
