/*
 * Wraps the native VISA library so subclasses can find, open and talk to test instruments over
 * text commands. The private fields carry handles between calls: OpenDefaultRM fills the resource
 * manager session that FindRscr and OpenDevice need, FindRscr creates the find list that FindNext
 * walks, and OpenDevice fills the device handle used by Write and Read. Each call stores its raw
 * status in visa_status and reports only a bool or string, so callers see success or failure but
 * not the error code.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace FuncMethodCmd
{
    public class VISA_Instrument
    {
        /// <summary>
        ///  Function call status
        /// </summary>
        private enum FunctionStatus
        {
            PASS = 0,
            FAIL = 1,
        }
       
        /// <summary>
        /// Shared output buffer for resource descriptors; each FindRscr or FindNext call overwrites
        /// it, so callers must copy the string before the next search call.
        /// </summary>
        private StringBuilder videsc = new StringBuilder(512);
                
        private int visa_status;    // visa Function call status
        private int visa_session;/* Resource Manager session */
        private int list;			/* Find list handle */
        /// <summary>
        /// Set only by FindRscr, so FindNext reports the count from the first search rather than a
        /// remaining count.
        /// </summary>
        private int itemCnt;			/* Number of found resources */
        private int retCt;
        private int visa_connection;		/* This session references a specific device session */
        
        #region DLL Import
        [DllImport("visa32.dll", EntryPoint = "viOpenDefaultRM")]
        public static extern int viOpenDefaultRM(out int sesn);

        [DllImport("visa32.dll", EntryPoint = "viFindRsrc")]
        public static extern int viFindRsrc( int sesn, string expr, out int findList, out int retCount, StringBuilder instrDesc );

        [DllImport("visa32.dll", EntryPoint = "viFindNext")]
        public static extern int viFindNext( int findList, StringBuilder instrDesc );

        [DllImport("visa32.dll", EntryPoint = "viGetAttribute")]
        public static extern int viGetAttribute( int vi, int attribute, out byte attrState );

        [DllImport("visa32.dll", EntryPoint = "viSetAttribute")]
        public static extern int viSetAttribute( int vi, int attribute, byte attrState );

        [DllImport("visa32.dll", EntryPoint = "viOpen")]
        public static extern int viOpen( int sesn, string rsrcName, int accessMode, int timeout, out int vi);

        [DllImport("visa32.dll", EntryPoint = "viClose")]
        public static extern int viClose( int vi );

        [DllImport("visa32.dll", EntryPoint = "viStatusDesc")]
        public static extern int viStatusDesc( int vi, int status, StringBuilder desc );

        [DllImport("visa32.dll", EntryPoint = "viRead")]
        public static extern int viRead( int vi, byte[] buf, int count, out int retCount );

        [DllImport("visa32.dll", EntryPoint = "viWrite")]
        public static extern int viWrite( int vi, byte[] buf, int count, out int retCount );
        #endregion

        /// <summary>
        ///  Open the default RM for find resource using
        /// </summary>
        protected bool OpenDefaultRM()
        {
            // Must succeed before FindRscr or OpenDevice, because both pass visa_session to the
            // library.
            visa_status = viOpenDefaultRM(out visa_session);
            if (visa_status == (int)FunctionStatus.PASS)
            {
                return true;
            }
            return false;
        }
        
        protected bool FindRscr(ref string sInst, ref int inItemCnt)
        {
            // The pattern "?*" matches every resource the manager knows; the first match goes to
            // videsc and the list handle is kept for FindNext.
            visa_status = viFindRsrc(visa_session, "?*", out list, out itemCnt, videsc);
            if (visa_status == (int)FunctionStatus.PASS)
            {
                sInst = videsc.ToString();
                inItemCnt = itemCnt;
                return true;
            }
            return false;
        }


        protected bool FindNext(ref string sInst, ref int inItemCnt)
        {
            
            visa_status = viFindNext(list, videsc);
            if (visa_status == (int)FunctionStatus.PASS)
            {
                sInst = videsc.ToString();
                // Returns the total found by the first search, unchanged by stepping through the
                // list.
                inItemCnt = itemCnt;                
                return true;
            }
            return false;            
        }

        protected bool OpenDevice(string sInstAddress)
        {
            // Access mode 0 requests no special lock, and 5000 is the open timeout in
            // milliseconds; the handle is stored for Write and Read.
            visa_status = viOpen(visa_session,sInstAddress,0,5000, out visa_connection);
            
            if (visa_status == (int)FunctionStatus.PASS)
            {
                return true;
            }
            return false;
        }

        protected bool CloseDevice()
        {
            visa_status = viClose(visa_session);
            if (visa_status == (int)FunctionStatus.PASS)
            {
                return true;
            }
            return false;
        }

        protected bool Write(string sCommand)
        {
            byte[] temp = new byte[1024];
            // ASCII encoding gives one byte per character, so sCommand.Length equals the byte
            // count passed to viWrite.
            temp = Encoding.ASCII.GetBytes(sCommand);
            visa_status = viWrite(visa_connection, temp, sCommand.Length, out retCt);
            // The value 1 and negative VISA error codes count as failure. Zero and every other
            // non-negative status return true.
            if (visa_status >= (int)FunctionStatus.PASS && visa_status != (int)FunctionStatus.FAIL)
            {
                return true;
            }
            return false;            
                  
        }

        protected string Read()
        {
            // On failure the empty string is returned, so callers cannot tell a failed read from
            // an empty reply.
            string sGetMsg = string.Empty;
            byte[] temp = new byte[1024];
            visa_status = viRead(visa_connection,temp,1024, out retCt);
            // Same acceptance rule as Write: zero and positive statuses other than 1 count as
            // success.
            if (visa_status >= (int)FunctionStatus.PASS && visa_status != (int)FunctionStatus.FAIL)
            {
                sGetMsg = (ThirdPartyTools.StringTool.ASCIIToString(temp));
                return sGetMsg;
            }
            return sGetMsg;
        }
    }
}
