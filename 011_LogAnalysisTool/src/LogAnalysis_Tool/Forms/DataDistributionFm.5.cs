using LogAnalysisTool_Lib.Func;
using System.Windows.Forms;

namespace LogAnalysis_Tool.Forms
{
    public partial class DataDistributionFm : Form
    {
       

    }

   
   
}
