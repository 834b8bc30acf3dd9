/*
 * Fills in default test-profile data for the sensor test settings form. SetPatternDefault turns
 * panel sizes and a gap percentage into a ';'-separated list of paint-pattern records.
 * GenerateMicroOpenTest and JudgeBenchmarkSetting open the INI profile at the given path and check
 * its micro-open and Uniformity_Benchmark sections against m_Channel_List. At the selected
 * device's Factory station, both profile methods clear those sections and stop. Otherwise,
 * micro-open sections with the wrong shape are rewritten with default rows, and a mismatched
 * benchmark section is removed after a warning.
 */
namespace ITS_Studio;

using CommonExt;
using TalvaVan;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ThirdPartyTools;

public partial class SensorTest_Setting : System.Windows.Forms.Form
{
  /// <summary>
  /// Returns an empty string for any pattern not handled below. _Dic_Panel_Info must be a
  /// Dictionary&lt;enPanel_Info, double&gt; with every key read here, or the cast or lookup throws,
  /// and dir needs four entries for the rectangle case.
  /// </summary>
  string SetPatternDefault(enPaintTestPattern _item, double _GapPercent, object _Dic_Panel_Info, string[] dir)
  {
    Dictionary<enPanel_Info, double> _dic = (Dictionary<enPanel_Info, double>)_Dic_Panel_Info;
    StringBuilder _sb = new StringBuilder();

    switch (_item)
    {
      case enPaintTestPattern.Rectangle:
      case enPaintTestPattern.partial_reporting_rate:
        // Each gap is the percentage of the panel side, rounded half up; e.g. width 1000 and
        // _GapPercent 5 give 1000/100*5+0.5 = 50.5, so W_Gap = 50.
        int W_Gap = (int)((_dic[enPanel_Info.Panel_Width] / 100 * _GapPercent) + 0.5);
        int H_Gap = (int)((_dic[enPanel_Info.Panel_Height] / 100 * _GapPercent) + 0.5);
        // Records 1 to 4 each hold two position values, a width, a height and a direction from
        // dir. Records 1 and 3 are full-width bands H_Gap high, 2 and 4 are full-height bands
        // W_Gap wide, and only the last has no trailing ';'.
        _sb.AppendFormat(@"{0},{1},{2},{3},{4},{5};", 1, _dic[enPanel_Info.Panel_Start_Y], _dic[enPanel_Info.Panel_End_Y], _dic[enPanel_Info.Panel_Width], H_Gap ,dir[0]);
        _sb.AppendFormat(@"{0},{1},{2},{3},{4},{5};", 2, _dic[enPanel_Info.Panel_Width] - W_Gap, _dic[enPanel_Info.Panel_End_Y], W_Gap, _dic[enPanel_Info.Panel_Height], dir[1]);
        _sb.AppendFormat(@"{0},{1},{2},{3},{4},{5};", 3, _dic[enPanel_Info.Panel_Start_Y], _dic[enPanel_Info.Panel_Height] - H_Gap, _dic[enPanel_Info.Panel_Width], H_Gap, dir[2]);
        _sb.AppendFormat(@"{0},{1},{2},{3},{4},{5}", 4, _dic[enPanel_Info.Panel_Start_Y], _dic[enPanel_Info.Panel_End_Y], W_Gap, _dic[enPanel_Info.Panel_Height], dir[3]);
        break;

        //cross
      case enPaintTestPattern.cross_talk:
      case enPaintTestPattern.report_rate_test:
        // 1.先取其宽高，由宽高来确定左上起点坐标、右下起点坐标，
        // 2.由宽高来确定，ab线条距点的偏移距离
        Point _P_1 = new Point((int)_dic[enPanel_Info.Panel_Start_Y], (int)_dic[enPanel_Info.Panel_End_Y]);
        Point _P_2 = new Point((int)_dic[enPanel_Info.Panel_Width], (int)_dic[enPanel_Info.Panel_Height]);
        Point _P_C = new Point((int)_dic[enPanel_Info.Panel_Width], (int)_dic[enPanel_Info.Panel_End_Y]);
        // Each line record holds two end points, then the DistanceForPointToABLine result for the
        // third point against them, scaled by _GapPercent and rounded like the rectangle gaps,
        // then a direction. The second record swaps the corners used and is tagged Right.
        _sb.AppendFormat(@"Line_{0},{1},{2},{3},{4},{5},{6};", 1, _P_1.X, _P_1.Y, _P_2.X, _P_2.Y, (int)((DistanceForPointToABLine(_P_C, _P_1, _P_2) / 100 * _GapPercent) + 0.5), enCrossDirection.Left);

        _P_1 = new Point((int)_dic[enPanel_Info.Panel_Width], (int)_dic[enPanel_Info.Panel_End_Y]);
        _P_2 = new Point((int)_dic[enPanel_Info.Panel_Start_Y], (int)_dic[enPanel_Info.Panel_Height]);
        _P_C = new Point((int)_dic[enPanel_Info.Panel_Start_Y], (int)_dic[enPanel_Info.Panel_End_Y]);
        _sb.AppendFormat(@"Line_{0},{1},{2},{3},{4},{5},{6}", 2, _P_1.X, _P_1.Y, _P_2.X, _P_2.Y, (int)((DistanceForPointToABLine(_P_C, _P_1, _P_2) / 100 * _GapPercent) + 0.5), enCrossDirection.Right);
        break;
    }

    return _sb.ToString();
  }

  private void GenerateMicroOpenTest(string ProfilePath)
  {
    bool bInvalidChange = false;

    INI_Tool MyProfile = new INI_Tool(ProfilePath);

    var _enumVales = EnumTool.EnumToList<MicroOpen_TestItems>();
    // _area is the second element of the Uniformity description split on ':'. It is cleared at
    // Factory and supplies the Drive_Excited limit.
    string _area = TestItemNameDefine.Uniformity.DescArr(':')[1];

    if (((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.VarSenTest_Multi.NowStation == SensorTestStation.Factory)
    {
      MyProfile.ClearSector(_area);
      foreach (var _list in _enumVales)
      {
        MyProfile.ClearSector(_list.ToString());
      }
      return;
    }

    foreach (var _list in _enumVales)
    {
      int _Driod = 0;
      // A section with no lines is invalid. Otherwise its shape is read as driver count =
      // non-empty ';' fields on the first line and sense count = number of lines.
      var _kStr = MyProfile.IniReadAllContains(_list.ToString());

      bInvalidChange = false;

      if (_kStr == null)
        bInvalidChange = true;
      else if (_kStr.Count() == 0)
        bInvalidChange = true;

      int _driver_Count = 0, _sense_Count = 0;
      if (!bInvalidChange)
      {
        var _driver = _kStr[0].Split(';');
        _driver_Count = _driver.Where(x => !string.IsNullOrEmpty(x)).Select(x => x).Count();
        _sense_Count = _kStr.Count();
      }

      int _microOpenValue = 0;
      switch (_list)
      {
        case MicroOpen_TestItems.Sense_Excited:
          // Sense_Excited expects one column fewer than m_Channel_List[0] and m_Channel_List[1]
          // rows. A matching section is still regenerated unless m_bKeepAdjustedData is set, and
          // new cells get 200.
          bInvalidChange |= (_driver_Count != (this.m_Channel_List[0] - 1));
          bInvalidChange |= (_sense_Count != this.m_Channel_List[1]);
          if (!bInvalidChange)
            bInvalidChange = !m_bKeepAdjustedData;

          if (bInvalidChange)
          {
            _driver_Count = (this.m_Channel_List[0] - 1);
            _sense_Count = this.m_Channel_List[1];
            _microOpenValue = 200;
          }
          break;

        case MicroOpen_TestItems.Drive_Excited:
          // Drive_Excited expects one column and m_Channel_List[1]-1 rows. New cells take the
          // Limit value of _area, with 10 passed as the default.
          bInvalidChange |= (_driver_Count != 1);
          bInvalidChange |= (_sense_Count != (this.m_Channel_List[1] - 1));
          if (!bInvalidChange)
            bInvalidChange = !m_bKeepAdjustedData;

          if (bInvalidChange)
          {
            _driver_Count = 1;
            _sense_Count = (this.m_Channel_List[1] - 1);
            _microOpenValue = MyProfile.IniReadInt(_area, INI_Name_MicroOpenTest.Limit.ToString(), 10);
          }
          break;
      }

      // Writes _sense_Count lines, each with _driver_Count copies of "0,value,-1,1" joined and
      // ended by ';'. E.g. channels [20, 30] give Sense_Excited 30 lines of 19 cells.
      if (bInvalidChange)
      {
        MyProfile.ClearSector(_list.ToString());

        StringBuilder _tmpStr = new StringBuilder();

        for (int i = 0; i < _sense_Count; i++)
        {
          var _toMany = Enumerable.Repeat(string.Format(@"{0},{1},{2},{3}", _Driod, _microOpenValue, -1, 1), _driver_Count).ToList();
          _tmpStr.AppendFormat(@"{0};", string.Join(";", _toMany));
          _tmpStr.AppendLine("");
        }

        MyProfile.IniWriteAllSector(_list.ToString(), _tmpStr);
      }
    }
  }


  private void JudgeBenchmarkSetting(string ProfilePath)
  {
    INI_Tool MyProfile = new INI_Tool(ProfilePath);

    if (((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.VarSenTest_Multi.NowStation == SensorTestStation.Factory)
    {
      MyProfile.ClearSector("Uniformity_Benchmark");
      return;
    }

    var _kStr = MyProfile.IniReadAllContains("Uniformity_Benchmark");
    if (_kStr == null || _kStr.Count == 0)
      return;

    // Columns count every ';'-separated field of the first line, empty ones included, so a
    // trailing ';' adds one; rows are the line count. Both must equal m_Channel_List[0] and [1],
    // or the section is removed after the warning.
    int _schannel = _kStr[0].Split(';').ToList().Count;
    int _dchannel = _kStr.Count;

    if (m_Channel_List[0] != _schannel || m_Channel_List[1] != _dchannel)
    {
      MyUIPage.ShowInfoDialog("Warning", "Uniformity_Benchmark channel not match!!\nNow Remove.", Sunny.UI.UIStyle.Orange, false);
      MyProfile.ClearSector("Uniformity_Benchmark");
    }
  }
}
