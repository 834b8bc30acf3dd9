using System.Collections.Generic;

namespace CommonExt
{
    /// <summary>
    ///Key的架構與螢幕上的pos情形
    /// </summary>
    public class Key_Prototype
    {
        /// <summary>
        /// 儲存目前KeyType
        /// </summary>
        public enKey_Mode Key_Mode;

        /// <summary>
        /// 存取Driver的Key方陣結構，會依照Driver訂定方式改變結構，非regular
        /// </summary>
        public KEY_TEMPLATE[] Key_Template;

        /// <summary>
        /// 對該PANEL"國際象限"下Key的所在位置、結構，有阻止中斷的有用，因為若按key未釋放Firmware就不會report，而此處就沒用；反正用在TP Diff中，螢幕上0 0 100 100這種用途
        /// </summary>
        public KEY_TEMPLATE[] Key_ScreenPosition;

        /// <summary>
        /// Key的特殊結構，繼承KEY_TEMPLATE Define
        /// </summary>
        /// <param name="inKey_Mode"></param>
        /// <param name="KeyArry"></param>
        public Key_Prototype(object inKey_Mode, object KeyArry)
        {
            // inKey_Mode must be a boxed enKey_Mode, or the unboxing cast throws.
            Key_Mode = (enKey_Mode)inKey_Mode;
            if (KeyArry != null)
            {
                // KeyArry must be a List<KEY_TEMPLATE>, or the cast throws InvalidCastException.
                // ToArray copies the list. When KeyArry is null, Key_Template stays null.
                Key_Template = ((List<KEY_TEMPLATE>)KeyArry).ToArray();
            }
        }
    }
}
