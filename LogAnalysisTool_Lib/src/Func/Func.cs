/*
 * Holds plain data records whose Equals tallies repeats: each matching comparison adds one to the
 * receiving object's icnt, so repeated Equals calls count duplicates. NFData carries a line range,
 * a step and nested integer maps.
 */
namespace LogAnalysisTool_Lib.Func
{
	using System;
	using System.Collections.Generic;
	using Steema.TeeChart;
	using Steema.TeeChart.Styles;
	using System.Windows.Forms;


	//==============================================================


	public class ChargeCurveInfo: IEquatable<ChargeCurveInfo>
	{
		public ChargeCurveInfo(int start, int step, int end, int cnt)
		{
			istart = start;	istep = step;	iend = end;	icnt = cnt;
		}

		public int istart{ get; set; }
		public int istep{ get; set; }
		public int iend{ get; set; }
		public int icnt{ get; set; }

		/// <summary>
		/// Compares start, step and end only, ignoring icnt. On a match, this instance's icnt also
		/// rises, e.g. from 1 to 2.
		/// </summary>
		public bool Equals(ChargeCurveInfo other)
		{
			if(this.istart==other.istart && this.istep==other.istep && this.iend==other.iend)
			{
				this.icnt++;
				return true;
			}
			return false;
		}
	}


	//==============================================================

	
	public class LogInfo : IEquatable<LogInfo>
	{
		public LogInfo( int x, int y, string t, int cnt, int id, string FN )
		{
			iChannelX = x; iChannelY = y; IC_type = t; icnt = cnt; iId = id; Ini_FN = FN;
		}

		public int iChannelX{get;set;}
		public int iChannelY{get;set;}
		public string IC_type{get;set;}
		
		public string Ini_FN{get;set;}
		
		public int icnt{get;set;}
		public int iId{get;set;}

		/// <summary>
		/// Compares both channels, IC_type and Ini_FN, ignoring icnt and iId. Each match increments
		/// this instance's icnt.
		/// </summary>
		public bool Equals(LogInfo other)
		{
			if(this.iChannelX==other.iChannelX && this.iChannelY==other.iChannelY && this.IC_type==other.IC_type && this.Ini_FN==other.Ini_FN)
			{
				this.icnt++;
				return true;
			}
			return false;
		}
	}


	//==================================================

	public class NFData
	{
		public int iStart; //开始line
		public int iEnd; //结束行line
		public int iStep;//步进值

		/// <summary>
		/// Starts empty for each instance and maps each Enum_NoiseData key to its own int-to-int
		/// table.
		/// </summary>
		public Dictionary<Enum_NoiseData, Dictionary<int, int>> data = new Dictionary<Enum_NoiseData, Dictionary<int, int>>();

		public NFData(){}
	}
}
