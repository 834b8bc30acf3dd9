/*
 * Holds a decode-type setting and a data-received flag that several threads can read and write,
 * each guarded by its own Mutex that is held only while the field is touched.
 * System.Threading.Mutex is owned by the thread that waits on it, so each accessor calls WaitOne
 * and ReleaseMutex on the same thread.
 */
using System.Threading;

namespace CommonExt
{
    public class CDC_DECODE_TYPE
    {
        //日後若是改為interrupt in = 0 , polling in =1的方式, 要注意有些project尚使用用終止碼的方式
        private System.Threading.Mutex Mutex_DECODE_TYPE_             = new System.Threading.Mutex();
        /// <summary>
        /// Starts as DEMOKIT_VERSION until a caller sets another decode type.
        /// </summary>
        private enDECODE_TYPE DECODE_TYPE_tmp                         = enDECODE_TYPE.DEMOKIT_VERSION;

        public enDECODE_TYPE DECODE_TYPE
        {
            get
            {
                Mutex_DECODE_TYPE_.WaitOne();
                Mutex_DECODE_TYPE_.ReleaseMutex();
                return DECODE_TYPE_tmp;
            }
            set
            {
                Mutex_DECODE_TYPE_.WaitOne();
                DECODE_TYPE_tmp = value;
                Mutex_DECODE_TYPE_.ReleaseMutex();
            }
        }

        private System.Threading.Mutex Mutex_CDC_StopFlag_            = new System.Threading.Mutex();
        private bool _bIsDataReady = false;
        /// <summary>
        /// Reads and writes _bIsDataReady, which starts false, under the second mutex.
        /// </summary>
        public bool bContinueDataAllRcved
        {
            get
            {
                Mutex_CDC_StopFlag_.WaitOne();
                if (Mutex_CDC_StopFlag_ != null)
                {
                    Mutex_CDC_StopFlag_.ReleaseMutex();
                }
                return _bIsDataReady;
            }
            set
            {
                Mutex_CDC_StopFlag_.WaitOne();
                _bIsDataReady = value;
                if (Mutex_CDC_StopFlag_ != null)
                {
                    Mutex_CDC_StopFlag_.ReleaseMutex();
                }
            }
        }
    }
}
