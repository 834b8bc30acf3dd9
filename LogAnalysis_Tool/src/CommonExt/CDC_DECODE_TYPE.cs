/*
 * Holds a decode-type value and a data-ready flag, each guarded by its own Mutex, so threads that
 * read or write them go through WaitOne/ReleaseMutex pairs. Mutex is thread-affine: ReleaseMutex
 * must run on the thread that called WaitOne, which each accessor does within one call.
 */
using System.Threading;

namespace CommonExt
{
    /// <summary>
    /// enDECODE_TYPE
    /// </summary>
    public class CDC_DECODE_TYPE
    {
        private Mutex Mutex_DECODE_TYPE_ = new Mutex();

        /// <summary>
        /// Backing value for DECODE_TYPE; it reads InterruptIn_Other until a caller sets another
        /// value.
        /// </summary>
        private enDECODE_TYPE DECODE_TYPE_tmp = enDECODE_TYPE.InterruptIn_Other;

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

                // The new value is stored while the lock is held, so two setters on different
                // threads take turns.
                DECODE_TYPE_tmp = value;
                Mutex_DECODE_TYPE_.ReleaseMutex();
            }
        }
        /// <summary>
        /// 設定和讀取CDC旗標
        /// </summary>
        private Mutex Mutex_CDC_StopFlag_ = new Mutex();
        /// <summary>
        /// Backing flag for bContinueDataAllRcved; it starts false until a setter marks the data as
        /// received.
        /// </summary>
        private bool _bIsDataReady = false;

        #region ---CDC 確認---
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
        #endregion
    }
}
