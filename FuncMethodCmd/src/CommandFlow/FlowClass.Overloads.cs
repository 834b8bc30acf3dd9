namespace FuncMethodCmd.CommandFlow
{
    public partial class FlowClass
    {
        /// <summary>
        /// Handlers of the TransformPosition event.
        /// </summary>
        private CommonExt.TransformPos_delegate transformPositionHandlers;

        /// <summary>
        /// Polls the busy flag until the TP reports free; false on an I2C NACK or when the tries
        /// run out.
        /// </summary>
        public bool PollingBusy(int RetryCounts, int interval)
        {
            int busy_status = 0xFF;
            int counts = RetryCounts;
            do
            {
                if (LocalVariable.Var_Multi.bI2C_NACK_ERROR_RETURN_HOME == true)
                {
                    return false;
                }
                if (m_MethodClass.Get_BusyFlag(out busy_status) && busy_status == (int)Command.enum_BUSY_STATE.BUSY_Free)
                {
                    return true;
                }
                counts--;
                MyTool.Delay_ms(interval);
            } while (counts > 0);
            return false;
        }

        public bool Switch_FW_Mode(CommonExt.FW_MODE SelectMode, ref string strmessage)
        {
            return Switch_FW_Mode(SelectMode, ref strmessage, 0);
        }

        public bool Wait_INT_Even(ref int RetryCounts)
        {
            return Wait_INT_Even(ref RetryCounts, false);
        }

        public bool PollingBusy(int RetryCounts)
        {
            return PollingBusy(RetryCounts, 1);
        }
    }
}
