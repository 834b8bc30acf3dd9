/*
 * Holds thread-related state: a cancellation source, a monitor thread reference with its listening
 * flag, and the decode type, which the constructor creates.
 */
using System.Threading;

namespace CommonExt
{
    public class MultiThread_VAR
    {
        public CancellationTokenSource _CancellationTokenSource = new CancellationTokenSource();
        public Thread m_ThreadWifiMonitor;
        public bool m_bThreadListening = false;

        public CDC_DECODE_TYPE Data_Decode_Type;
        public MultiThread_VAR()
        {
            Data_Decode_Type = new CDC_DECODE_TYPE();
        }
    }
}
