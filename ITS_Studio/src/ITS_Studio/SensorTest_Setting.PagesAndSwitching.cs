/*
 * Fills the pages of the sensor-test settings form from the selected device's test data.
 * SubscribePage_TestFunc maps each test item to a page-filling method, and SwitchPages looks up
 * that item's TestStatus in the device's ArrTestResult and calls the mapped method, so the map
 * must be built first. Each page method reads the item's SPEC entries, whose value is the first
 * cell of dtValue, and turns them into grid rows, check boxes or labels. Some pages also read the
 * device's main settings or its INI profile. The painting page rebuilds DataGridViewArr with one
 * grid per recognised pattern; SetDataGridViewStyle adds that grid's two columns, and shape
 * methods such as Cross then fill it and place it on a tab.
 */
using CommonExt;
using TalvaVan;
using LogAnalysisTool_Lib;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ThirdPartyTools;

namespace ITS_Studio
{
	public partial class SensorTest_Setting : Form
	{
		/// <summary>
		/// Combo-box SPEC entries are written straight into dgvPanelInfoSPEC as an "Enable" row
		/// holding a combo cell. Every other entry becomes a Name/Value row of a read-only
		/// DataTable bound to the same grid. The text box then lists every Panel_Info main setting
		/// as "key : value" lines.
		/// </summary>
		private void Page_PanelInfo(MultiSenTest_VAR.TestStatus Page_PanelInfoItem)
		{
			lbRPanelInfoPageName.Text = "● " + Page_PanelInfoItem.strTestItemName;
			List<MultiSenTest_VAR._SPEC_> nowSpec = Page_PanelInfoItem.SPEC;
			DataTable dt = new DataTable();
			dt.Columns.Add("Name", typeof(string));
			dt.Columns.Add("Value", typeof(string));
			int inCount = 0;
			// The Find lambda below reads inCount, but it runs at once inside Find, so it sees the
			// current index.
			while (inCount < nowSpec.Count)
			{
				DataRow Row = dt.NewRow();
				if (nowSpec[inCount].ShowType == enSPECShowType.ComboBox)
				{
					DataGridViewComboBoxCell comboBox = new DataGridViewComboBoxCell();
					DataTable dtCombo = new DataTable();
					dtCombo.Columns.Add("Name", typeof(string));
					dtCombo.Columns.Add("Value", typeof(int));
					dt.Columns["Name"].ReadOnly = true;
					// strDataFormat is a semicolon list, and each item's position becomes its
					// value; for example "Off;On" gives Off=0 and On=1.
					string[] ComboBoxItem = nowSpec[inCount].strDataFormat.Split(new char[]
					{
						';'
					});
					for (int i = 0; i < ComboBoxItem.Length; i++)
					{
						dtCombo.Rows.Add(new object[]
						{
							ComboBoxItem[i],
							i
						});
					}
					comboBox.DataSource = dtCombo;
					comboBox.ValueMember = "Value";
					comboBox.DisplayMember = "Name";
					// The stored default must be an integer index into that list; a non-numeric
					// value makes Convert.ToInt32 throw.
					string DefValue = nowSpec[inCount].dtValue.Rows[0][0].ToString();
					comboBox.Value = Convert.ToInt32(DefValue);
					dgvPanelInfoSPEC.Rows.Add();
					dgvPanelInfoSPEC[0, dgvPanelInfoSPEC.RowCount - 1].Value = "Enable";
					dgvPanelInfoSPEC[1, dgvPanelInfoSPEC.RowCount - 1] = comboBox;
					// The cell is replaced by the combo cell first and then given its value, so
					// the shown item matches the default.
					dgvPanelInfoSPEC[1, dgvPanelInfoSPEC.RowCount - 1].Value = Convert.ToInt32(DefValue);
				}
				else
				{
					Row["Name"] = nowSpec[inCount].Name;
					dt.Columns["Name"].ReadOnly = true;
					dt.Columns["Value"].ReadOnly = true;
					if (nowSpec[inCount].Name.Contains("Channel"))
					{
						// A name containing "Channel" takes its value from the Panel_Info main
						// setting with the same key; Find returns null when no such entry exists.
						Row["Value"] = ((CtrlILIDevice_Base)UI_GBV.mDev[this.m_iSelectedDev]).m_GBV._SensorTestTool_.lsMainSetting.Find((MultiSenTest_VAR.MainSetting item) => { return item.strName == "Panel_Info" && item.strKey == nowSpec[inCount].Name; }).strValue;
					}
					else
					{
						Row["Value"] = Page_PanelInfoItem.SPEC[inCount].dtValue.Rows[0][0].ToString();
					}
					dt.Rows.Add(Row);
					// The table is rebound after each added row, so when the loop ends the grid
					// shows every non-combo entry in SPEC order.
					dgvPanelInfoSPEC.DataSource = dt;
				}
				inCount++;
			}
			// Sorting is turned off so rows stay in SPEC order.
			foreach (DataGridViewColumn Dut in dgvPanelInfoSPEC.Columns)
			{
				Dut.SortMode = DataGridViewColumnSortMode.NotSortable;
			}
			List<MultiSenTest_VAR.MainSetting> PaneInfo = ((CtrlILIDevice_Base)UI_GBV.mDev[this.m_iSelectedDev]).m_GBV._SensorTestTool_.lsMainSetting.FindAll((MultiSenTest_VAR.MainSetting item) => { return item.strName == "Panel_Info"; });
			// Cleared first so that showing the page again does not append to the old text.
			this.richTextBox_PanelInfo.Text = "";
			for (int k = 0; k < PaneInfo.Count; k++)
			{
				this.richTextBox_PanelInfo.AppendText(string.Concat(new string[]
				{
					PaneInfo[k].strKey,
					" : ",
					PaneInfo[k].strValue,
					"\n"
				}));
			}
		}

		/// <summary>
		/// Sets the LVD flag check boxes from the LVDFlag SPEC value, one box per bit.
		/// </summary>
		private void Page_PowerTest(MultiSenTest_VAR.TestStatus Page_PowerTest)
		{
			List<MultiSenTest_VAR._SPEC_> SPEC_List = Page_PowerTest.SPEC;
			int index = -1;
			this.groupBox_LVDFlag.Enabled = (((CtrlILIDevice_Base)UI_GBV.mDev[this.m_iSelectedDev]).LocalVariable.Var_Multi.ProtocolType != enPROTOCOL.SPI_4PIN);
			// FindIndex gives -1 when the SPEC list has no LVDFlag entry; the group is then
			// disabled and no box is changed.
			index = SPEC_List.FindIndex((MultiSenTest_VAR._SPEC_ x) => { return x.Name == INI_Name_PowerTest.LVDFlag.ToString(); });
			this.groupBox_LVDFlag.Enabled = (index != -1);
			if (index != -1)
			{
				string strMsg = "";
				// The first cell of the LVDFlag value is parsed as unsigned hex.
				int LVDFlag = this.MyTool.HexStringToInt(SPEC_List[index].dtValue.Rows[0][0].ToString(), HEX_TYPE.UNSIGN, out strMsg);
				// Only boxes whose name contains "chk_LVDFlag_Pin" are used, and their count sets
				// how many bits are read.
				IEnumerable<UICheckBox> LVDCtrlArr = from c in this.groupBox_LVDFlag.Controls.OfType<UICheckBox>()
                                                     where c.Name.Contains("chk_LVDFlag_Pin")
                                                     select c;
				for (int iShift = 0; iShift < LVDCtrlArr.Count<UICheckBox>(); iShift++)
				{
					// The box whose name holds the digit iShift shows bit iShift (Pin0 to Pin7);
					// e.g. LVDFlag 0x5 checks the boxes of bits 0 and 2.
					UICheckBox item2 = LVDCtrlArr.FirstOrDefault((UICheckBox c) => { return c.Name.Contains(iShift+""); });
					item2.Checked= (this.MyTool.GetIntegerSomeBit(LVDFlag, iShift)==1);
				}
			}
		}

		/// <summary>
		/// Shows a colour dialog and writes the chosen colour back only on OK; the result is
		/// returned so the caller can tell a cancel from a choice.
		/// </summary>
		private DialogResult SelectColor(ref Color _SelectColor)
		{
			ColorDialog Cr = new ColorDialog();
			DialogResult result = Cr.ShowDialog();
			if (result == DialogResult.OK)
			{
				_SelectColor = Cr.Color;
			}
			return result;
		}

		/// <summary>
		/// Reads the pattern delay and pattern type from the profile's Short_Test section and the
		/// pattern switches and colour from SPEC. It then binds a Name/Value table of every visible
		/// SPEC entry to dgvShortTestSPEC.
		/// </summary>
		private void Page_ShortTest(MultiSenTest_VAR.TestStatus Page_ShortTestItem)
		{
			this.lbDataSection.Text = "● " + Page_ShortTestItem.strTestItemName;
			DataTable dt = new DataTable();
			dt.Columns.Add("Name", typeof(string));
			dt.Columns["Name"].ReadOnly = true;
			dt.Columns.Add("Value", typeof(double));
			// Hopping can be changed only on HID_OVER_SPI with the new frequency scan turned on.
			this.chkEnableHopping.Enabled = (((CtrlILIDevice_Base)UI_GBV.mDev[this.m_iSelectedDev]).LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.HID_OVER_SPI && ((CtrlILIDevice_Base)UI_GBV.mDev[this.m_iSelectedDev]).LocalVariable.Var_Multi.bUseNewFrequencyScan);
			INI_Tool g_iIniTool = new INI_Tool(((CtrlILIDevice_Base)UI_GBV.mDev[this.m_iSelectedDev]).LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
			// A missing key gives 1000.
			this.num_PatternDelayTime.Value = (decimal)g_iIniTool.IniReadInt("Short_Test", "PatternDelayTime", 1000);
			// Enum.Parse throws on an unknown name, but a numeric string parses even when no
			// member has that value; IsDefined catches that case and falls back to Close_Monitor.
			enPatternType PatternType = (enPatternType)Enum.Parse(typeof(enPatternType), g_iIniTool.IniReadValue("Short_Test", "PatternType", "Close_Monitor"));
			if (!Enum.IsDefined(typeof(enPatternType), PatternType))
			{
				PatternType = enPatternType.Close_Monitor;
			}
			// The combo's item order must follow the enum's values, because the value is used
			// directly as the index.
			this.cb_PatternType.SelectedIndex = (int)PatternType;
			for (int i = 0; i < Page_ShortTestItem.SPEC.Count; i++)
			{
				if (Page_ShortTestItem.SPEC[i].Name == INI_Name_ShortTest.PatternEnable.ToString())
				{
					this.chkEnablePattern.Checked = Page_ShortTestItem.SPEC[i].bTestEn;
				}
				// Both the pattern and hopping boxes take the bTestEn of the PatternEnable entry.
				if (Page_ShortTestItem.SPEC[i].Name == INI_Name_ShortTest.PatternEnable.ToString())
				{
					this.chkEnableHopping.Checked = Page_ShortTestItem.SPEC[i].bTestEn;
				}
				if (Page_ShortTestItem.SPEC[i].Name == INI_Name_ShortTest.PatternColor.ToString())
				{
					string PaintColor = Page_ShortTestItem.SPEC[i].dtValue.Rows[0][0].ToString();
					// FromHtml accepts forms such as "#RRGGBB" or a known colour name.
					Color _ChangeColor = ColorTranslator.FromHtml(PaintColor);
					this.lb_PatternColor.BackColor = _ChangeColor;
				}
				// Entries whose Visible is None set the controls above but get no table row.
				if (Page_ShortTestItem.SPEC[i].Visible != enSPECVisible.None)
				{
					DataRow Row = dt.NewRow();
					Row["Name"] = Page_ShortTestItem.SPEC[i].Name;
					// The Value column is typed double, so each format ends up stored as a number;
					// for example _Hex "1A" is parsed base 16 to 26.
					switch (Page_ShortTestItem.SPEC[i].Format)
					{
					case enSPECFormat._Bool:
						Row["Value"] = Page_ShortTestItem.SPEC[i].bTestEn;
						break;
					case enSPECFormat._Double:
						Row["Value"] = Convert.ToDouble(Page_ShortTestItem.SPEC[i].dtValue.Rows[0][0].ToString());
						break;
					case enSPECFormat._Hex:
						Row["Value"] = Convert.ToInt32(Page_ShortTestItem.SPEC[i].dtValue.Rows[0][0].ToString(), 16);
						break;
					case enSPECFormat._String:
						Row["Value"] = Page_ShortTestItem.SPEC[i].dtValue.Rows[0][0].ToString();
						break;
					}
					// On HID_OVER_SPI the ShortResistance value is also passed to ShowResConvert
					// as text.
					if (((CtrlILIDevice_Base)UI_GBV.mDev[this.m_iSelectedDev]).LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.HID_OVER_SPI && Equals(Row["Name"], INI_Name_ShortTest.ShortResistance.ToString()))
					{
						this.ShowResConvert(Row["Value"].ToString());
					}
					dt.Rows.Add(Row);
				}
			}
			this.dgvShortTestSPEC.DataSource = dt;
			foreach (DataGridViewColumn Dut in this.dgvShortTestSPEC.Columns)
			{
				Dut.SortMode = DataGridViewColumnSortMode.NotSortable;
			}
		}

		/// <summary>
		/// Embeds a new SensorTest_RawDataSetting form, built from the profile path, the device
		/// index and m_LATool, in panel_Uniformity. Any form left there from an earlier call is
		/// removed first.
		/// </summary>
		private void Page_UniformityTest(MultiSenTest_VAR.TestStatus Page_UniformityItem)
		{
			this.panel_Uniformity.Controls.Clear();
			this.fmRawDataSetting = new SensorTest_RawDataSetting(((CtrlILIDevice_Base)UI_GBV.mDev[this.m_iSelectedDev]).LocalVariable.VarSenTest_Multi.strProfileAbsolutePath, this.m_iSelectedDev, this.m_LATool);
			this.fmRawDataSetting.TopLevel = false;
			this.fmRawDataSetting.TopMost = false;
			Size tempSize = this.fmRawDataSetting.GetFormActualSize();
			// The form fills the panel only when its actual size is smaller in both width and
			// height; otherwise it keeps its own size.
			if (tempSize.Width < this.panel_Uniformity.Width && tempSize.Height < this.panel_Uniformity.Height)
			{
				this.fmRawDataSetting.Dock = DockStyle.Fill;
			}
			else
			{
				this.fmRawDataSetting.Dock = DockStyle.None;
			}
			// The keyword is set before the form is shown.
			this.fmRawDataSetting.FormLoad_KeyWord = SensorTest_RawDataSetting.Uniformity_Item.Uniformity_RawData;
			this.panel_Uniformity.Controls.Add(this.fmRawDataSetting);
			this.fmRawDataSetting.Parent = this.panel_Uniformity;
			this.fmRawDataSetting.Show();
		}

		/// <summary>
		/// Shows the firmware file path and the current IC type, then binds a Name/Value table of
		/// the remaining SPEC entries to dgv_FWFixed_Upgrade.
		/// </summary>
		private void Page_FWFixed(MultiSenTest_VAR.TestStatus Page_FWFixed)
		{
			this.lbFW_FixedPageName.Text = "● " + Page_FWFixed.strTestItemName;
			List<MultiSenTest_VAR._SPEC_> NowSpec = Page_FWFixed.SPEC;
			// A File_Path entry must exist; if FindIndex returns -1, the next line's index throws.
			int FileIndex = NowSpec.FindIndex((MultiSenTest_VAR._SPEC_ x) => { return x.Name == INI_Name_FW_Fixed.File_Path.ToString(); });
			this.FWFixedPath.Text = NowSpec[FileIndex].dtValue.Rows[0][0].ToString();
			DataTable dt = new DataTable();
			dt.Columns.Add("Name", typeof(string));
			dt.Columns["Name"].ReadOnly = true;
			dt.Columns.Add("Value", typeof(string));
			string _IC_Verify = ((CtrlILIDevice_Base)UI_GBV.mDev[this.m_iSelectedDev]).m_GBV._SensorTestTool_.GetMainSetValue("IC_Verify", "IC_Type");
			// The IC type comes from the IC_Verify/IC_Type main setting and is converted by
			// ILIxxxx_To_ILIxxxxS before display.
			this.lbNowFWFixedIC.Text = ((CtrlILIDevice_Base)UI_GBV.mDev[this.m_iSelectedDev]).m_GBV.Globe_Multi.m_Flow.ILIxxxx_To_ILIxxxxS(_IC_Verify);
			for (int i = 0; i < NowSpec.Count; i++)
			{
				// Browse-button entries, the FW_Version entry and invisible entries are left out
				// of the table.
				if (NowSpec[i].ShowType != enSPECShowType.BrowseButton)
				{
					if (NowSpec[i].Name != INI_Name_FW_Verify.FW_Version.ToString())
					{
						if (NowSpec[i].Visible != enSPECVisible.None)
						{
							DataRow Row = dt.NewRow();
							Row["Name"] = NowSpec[i].Name;
							// An entry with no dtValue still gets a row, with an empty Value.
							if (NowSpec[i].dtValue != null)
							{
								Row["Value"] = NowSpec[i].dtValue.Rows[0][0].ToString();
							}
							dt.Rows.Add(Row);
						}
					}
				}
			}
			this.dgv_FWFixed_Upgrade.DataSource = dt;
		}

		/// <summary>
		/// Builds the test-item to page-method map used by SwitchPages; Dictionary.Add throws if an
		/// item is added twice.
		/// </summary>
		private void SubscribePage_TestFunc()
		{
			this.Page_TestFunc = new Dictionary<TestItemNameDefine, SensorTest_Setting.function>();
			this.Page_TestFunc.Add(TestItemNameDefine.enGpio_Test, new function(this.Page_GpioTest));
			this.Page_TestFunc.Add(TestItemNameDefine.enOpenTest, new function(this.Page_OpenTest));
			this.Page_TestFunc.Add(TestItemNameDefine.enP2PTest, new function(this.Page_P2PTest));
			this.Page_TestFunc.Add(TestItemNameDefine.enPaintingTest, new function(this.Page_PaintingTest));
			this.Page_TestFunc.Add(TestItemNameDefine.enPanel_Info, new function(this.Page_PanelInfo));
			this.Page_TestFunc.Add(TestItemNameDefine.enShortTest, new function(this.Page_ShortTest));
			this.Page_TestFunc.Add(TestItemNameDefine.enUniformityTest, new function(this.Page_UniformityTest));
			this.Page_TestFunc.Add(TestItemNameDefine.enMicroOpenTest, new function(this.Page_MicroOpenTest));
			this.Page_TestFunc.Add(TestItemNameDefine.enUpgrade, new function(this.Page_FWUpgrade));
			this.Page_TestFunc.Add(TestItemNameDefine.enPowerTest, new function(this.Page_PowerTest));
			this.Page_TestFunc.Add(TestItemNameDefine.enFWFixed, new function(this.Page_FWFixed));
		}

		private void SwitchPages(TestItemNameDefine ArrIndex)
		{
			// The item's TestStatus comes from the selected device's ArrTestResult.
			MultiSenTest_VAR.TestStatus _NowTestStatus = ((CtrlILIDevice_Base)UI_GBV.mDev[this.m_iSelectedDev]).m_GBV._SensorTestTool_.ArrTestResult[ArrIndex];
			// An item that is not in the map throws KeyNotFoundException.
			this.Page_TestFunc[ArrIndex](_NowTestStatus);
		}

		/// <summary>
		/// Styles the grid already stored under the pattern in DataGridViewArr: unsortable Name and
		/// Value text columns, no user add, delete or resize, editing on F2, and the edit, click
		/// and mouse-leave handlers. The shape methods write to columns 0 and 1, so this must run
		/// before them.
		/// </summary>
		private void SetDataGridViewStyle(enPaintTestPattern _Pattern)
		{
			DataGridViewTextBoxColumn Column1 = new DataGridViewTextBoxColumn();
			Column1.Name = "Name";
			Column1.HeaderText = "Name";
			Column1.SortMode = DataGridViewColumnSortMode.NotSortable;
			DataGridViewTextBoxColumn ValueColumn = new DataGridViewTextBoxColumn();
			ValueColumn.Name = "Value";
			ValueColumn.HeaderText = "Value";
			ValueColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.DataGridViewArr[_Pattern].AllowUserToAddRows = false;
			this.DataGridViewArr[_Pattern].AllowUserToDeleteRows = false;
			this.DataGridViewArr[_Pattern].AllowUserToResizeRows = false;
			this.DataGridViewArr[_Pattern].AllowUserToResizeColumns = false;
			this.DataGridViewArr[_Pattern].RowHeadersVisible = false;
			this.DataGridViewArr[_Pattern].AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.DataGridViewArr[_Pattern].ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.DataGridViewArr[_Pattern].Dock = DockStyle.Fill;
			this.DataGridViewArr[_Pattern].EditMode = DataGridViewEditMode.EditOnF2;
			this.DataGridViewArr[_Pattern].RowTemplate.Height = 24;
			this.DataGridViewArr[_Pattern].CellBeginEdit += this.CellBeginEdit;
			this.DataGridViewArr[_Pattern].MouseLeave += this.DGV_MouseLeave;
			this.DataGridViewArr[_Pattern].CellEndEdit += this.CellEndEdit;
			this.DataGridViewArr[_Pattern].CellClick += new DataGridViewCellEventHandler(this.MouseClick_CellBeginEdit);
			this.DataGridViewArr[_Pattern].BackgroundColor = Color.FromArgb(251, 245, 233);
			this.DataGridViewArr[_Pattern].Columns.AddRange(new DataGridViewColumn[]
			{
				Column1,
				ValueColumn
			});
		}

		/// <summary>
		/// Stores the SPEC list in publicSPEC and starts a fresh DataGridViewArr on each call. Each
		/// SPEC name that parses to a handled pattern gets its own grid, which is styled and then
		/// filled by the matching shape method.
		/// </summary>
		private void Page_PaintingTest(MultiSenTest_VAR.TestStatus Page_PaintingTestItem)
		{
			this.lbPaintPageName.Text = "● " + Page_PaintingTestItem.strTestItemName;
			this.gpPaintingItem.Visible = true;
			this.PaintingAttributes.Visible = true;
			this.tabCtl_FingerPatternItems.Style = UIStyle.Green;
			this.tabCtl_PenPatternItems.Style = UIStyle.Purple;
			List<MultiSenTest_VAR._SPEC_> PaintSPEC = Page_PaintingTestItem.SPEC;
			this.publicSPEC = Page_PaintingTestItem.SPEC;
			this.DataGridViewArr = new Dictionary<enPaintTestPattern, DataGridView>();
			foreach (MultiSenTest_VAR._SPEC_ SetList in PaintSPEC)
			{
				enPaintTestPattern TestPattern = enPaintTestPattern.Paint_PaintRectangle;
				// On a failed parse TryParse sets TestPattern to the enum's zero value; a name
				// that parses to a pattern not listed below adds no grid.
				Enum.TryParse<enPaintTestPattern>(SetList.Name, out TestPattern);
				switch (TestPattern)
				{
				case enPaintTestPattern.Paint_PaintRectangle:
				case enPaintTestPattern.Paint_PenRectangle:
				case enPaintTestPattern.Finger_Rectangle_Logo:
				case enPaintTestPattern.Pen_Rectangle_Logo:
					// The grid must be stored before the shape method runs, because that method
					// looks it up by pattern; two SPEC entries with the same pattern make Add
					// throw.
					this.DataGridViewArr.Add(TestPattern, new DataGridView());
					this.SetDataGridViewStyle(TestPattern);
					this.Rectangle(SetList);
					break;
				case enPaintTestPattern.Paint_FreeDrawing:
				case enPaintTestPattern.Paint_PenFreeDrawing:
					this.DataGridViewArr.Add(TestPattern, new DataGridView());
					this.SetDataGridViewStyle(TestPattern);
					this.FreeDrawing(SetList);
					break;
				case enPaintTestPattern.Paint_PaintCross:
				case enPaintTestPattern.Paint_PenCross:
				case enPaintTestPattern.Finger_Cross_Logo:
				case enPaintTestPattern.Pen_Cross_Logo:
					this.DataGridViewArr.Add(TestPattern, new DataGridView());
					this.SetDataGridViewStyle(TestPattern);
					this.Cross(SetList);
					break;
				case enPaintTestPattern.Paint_FingerDetection:
					this.DataGridViewArr.Add(TestPattern, new DataGridView());
					this.SetDataGridViewStyle(TestPattern);
					this.FingerDetection(SetList);
					break;
				case enPaintTestPattern.Paint_Trajectory_Rectangle:
				case enPaintTestPattern.Pen_Trajectory_Rectangle:
					this.DataGridViewArr.Add(TestPattern, new DataGridView());
					this.SetDataGridViewStyle(TestPattern);
					this.TrajectoryRectangle(SetList);
					break;
				case enPaintTestPattern.Paint_Trajectory_Cross:
				case enPaintTestPattern.Pen_Trajectory_Cross:
					this.DataGridViewArr.Add(TestPattern, new DataGridView());
					this.SetDataGridViewStyle(TestPattern);
					this.TrajectoryCross(SetList);
					break;
				}
			}
			this.panPaintingDemo.Controls.Clear();
			// The shared painting form is embedded as a child of panPaintingDemo for the selected
			// device.
			UI_GBV.fm_SensorTest_Painting.SelectedDev = this.SelectedDev;
			UI_GBV.fm_SensorTest_Painting.TopLevel = false;
			// The tiny size is then overridden by Dock Fill, so the panel decides the final size.
			UI_GBV.fm_SensorTest_Painting.Size = new Size(1, 1);
			UI_GBV.fm_SensorTest_Painting.Dock = DockStyle.Fill;
			this.panPaintingDemo.Controls.Add(UI_GBV.fm_SensorTest_Painting);
			// The panel is refreshed with the device's current test pattern before the form is
			// shown.
			this.Painting_PanelReflash(true, ((CtrlILIDevice_Base)UI_GBV.mDev[this.m_iSelectedDev]).LocalVariable.PaintTool_Var.g_NowTestPattern);
			UI_GBV.fm_SensorTest_Painting.Show();
		}

		/// <summary>
		/// Adds an "Enable" row to the given grid with a combo cell whose items come from
		/// strDataFormat, valued by position. The default must be an integer index, and the grid
		/// needs at least two columns.
		/// </summary>
		private void NewDataGridViewComboBox(MultiSenTest_VAR._SPEC_ _item, DataGridView _dgv_)
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("Name", typeof(string));
			dt.Columns.Add("Value", typeof(int));
			dt.Columns["Name"].ReadOnly = true;
			string[] ComboBoxItem = _item.strDataFormat.Split(new char[]
			{
				';'
			});
			for (int i = 0; i < ComboBoxItem.Length; i++)
			{
				dt.Rows.Add(new object[]
				{
					ComboBoxItem[i],
					i
				});
			}
			DataGridViewComboBoxCell comboBox = new DataGridViewComboBoxCell();
			comboBox.DataSource = dt;
			comboBox.ValueMember = "Value";
			comboBox.DisplayMember = "Name";
			string DefValue = _item.dtValue.Rows[0][0].ToString();
			comboBox.Value = Convert.ToInt32(DefValue);
			_dgv_.Rows.Add();
			string ColumnName = _dgv_.Columns[0].Name;
			string ColumnName2 = _dgv_.Columns[1].Name;
			int LastRow = _dgv_.Rows.Count;
			_dgv_.Rows[LastRow - 1].Cells[ColumnName].Value = "Enable";
			_dgv_.Rows[LastRow - 1].Cells[ColumnName2] = comboBox;
			_dgv_.Rows[LastRow - 1].Cells[ColumnName2].Value = Convert.ToInt32(DefValue);
		}

		/// <summary>
		/// Unlike the other overload, this one adds no row; it writes into the grid's last row, so
		/// the caller must add a row first.
		/// </summary>
		private void NewDataGridViewComboBox(MultiSenTest_VAR.LineTestSetting _item2, DataGridView _dgv_)
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("Name", typeof(string));
			dt.Columns.Add("Value", typeof(int));
			dt.Columns["Name"].ReadOnly = true;
			List<string> ComboBoxItem = _item2.strDisplayType.Split(new char[]
			{
				';'
			}).ToList<string>();
			int i = 0;
			foreach (string Item in ComboBoxItem)
			{
				dt.Rows.Add(new object[]
				{
					Item,
					i++
				});
			}
			DataGridViewComboBoxCell comboBox = new DataGridViewComboBoxCell();
			comboBox.DataSource = dt;
			comboBox.ValueMember = "Value";
			comboBox.DisplayMember = "Name";
			string NowValue = _item2.strDefaultValue;
			// The selected value is the position of strDefaultValue in strDisplayType; for example
			// "Solid;Dash" with default "Dash" gives 1. A default that is not in the list gives
			// -1, which matches no item.
			comboBox.Value = Convert.ToInt32(ComboBoxItem.FindIndex((string x) => { return x == NowValue; }));
			string ColumnName = _dgv_.Columns[0].Name;
			string ColumnName2 = _dgv_.Columns[1].Name;
			int LastRow = _dgv_.Rows.Count;
			_dgv_.Rows[LastRow - 1].Cells[ColumnName].Value = _item2.Name;
			_dgv_.Rows[LastRow - 1].Cells[ColumnName2] = comboBox;
			_dgv_.Rows[LastRow - 1].Cells[ColumnName2].Value = Convert.ToInt32(ComboBoxItem.FindIndex((string x) => { return x == NowValue; }));
		}

		/// <summary>
		/// Fills the grid for a cross pattern and places it on the pen tab control for the pen
		/// cross patterns, or on the finger tab control otherwise. It then reloads m_lsCrossLinebuf
		/// from the LineSetting entry and adds a row for each visible line setting.
		/// </summary>
		private void Cross(MultiSenTest_VAR._SPEC_ _item)
		{
			enPaintTestPattern _NowPattern = (enPaintTestPattern)Enum.Parse(typeof(enPaintTestPattern), _item.Name);
			DataGridView _dgv_ = this.DataGridViewArr[_NowPattern];
			if (_item.ShowType == enSPECShowType.ComboBox)
			{
				this.NewDataGridViewComboBox(_item, _dgv_);
			}
			string strPatternName = _NowPattern.Desc();
			TabPage tabpage = new TabPage(strPatternName);
			if (_NowPattern == enPaintTestPattern.Paint_PenCross || _NowPattern == enPaintTestPattern.Pen_Cross_Logo)
			{
				bool IsExist = false;
				// A tab whose text equals the pattern description is reused; a new tab is added
				// only when none exists.
				foreach (TabPage item in this.tabCtl_PenPatternItems.TabPages)
				{
					if (strPatternName.Equals(item.Text))
					{
						IsExist = true;
						tabpage = item;
						break;
					}
				}
				tabpage.Controls.Add(_dgv_);
				if (!IsExist)
				{
					this.tabCtl_PenPatternItems.TabPages.Add(tabpage);
				}
			}
			else
			{
				bool IsExist = false;
				foreach (TabPage item2 in this.tabCtl_FingerPatternItems.TabPages)
				{
					if (strPatternName.Equals(item2.Text))
					{
						IsExist = true;
						tabpage = item2;
					}
				}
				tabpage.Controls.Add(_dgv_);
				if (!IsExist)
				{
					this.tabCtl_FingerPatternItems.TabPages.Add(tabpage);
				}
			}
			List<string> Type_now = new List<string>();
			// lsDrawingSpec must hold an entry whose name contains "LineSetting"; otherwise Find
			// returns null and reading strDefaultValue throws.
			string strFormatLine = _item.lsDrawingSpec.Find((MultiSenTest_VAR.LineTestSetting x) => { return x.Name.Contains("LineSetting"); }).strDefaultValue;
			Type_now.Clear();
			Type_now = strFormatLine.Split(new char[]
			{
				';'
			}).ToList<string>();
			// The buffer is cleared, so it holds only the lines of the most recent Cross call.
			this.m_lsCrossLinebuf.Clear();
			for (int i = 0; i < Type_now.Count; i++)
			{
				// Each non-empty segment gets its position appended as a last field, and its comma
				// fields build one LineSetting_Cross; for example "a,b;c,d" gives "a,b,0" and
				// "c,d,1". Empty segments are skipped but still count toward the position.
				if (Type_now[i] != "")
				{
					List<string> list = Type_now;
					int index = i;
					list[index] = list[index] + $",{i}";
					this.m_lsCrossLinebuf.Add(new LineSetting_Cross((from x in Type_now[i].Split(new char[]
					{
						','
					})
                                                                     select x).ToList<object>()));
				}
			}
			this.PaintingTreeView.ExpandAll();
			// The tree must have at least one node.
			this.PaintingTreeView.SelectedNode = this.PaintingTreeView.Nodes[0];
			// The reset always uses Paint_PaintCross, whatever the current pattern.
			this.PatternReset(false, enPaintTestPattern.Paint_PaintCross);
			foreach (MultiSenTest_VAR.LineTestSetting lineTestSetting in _item.lsDrawingSpec)
			{
				if (lineTestSetting.Visible != enSPECVisible.None)
				{
					_dgv_.Rows.Add();
					int LastRow = _dgv_.RowCount;
					_dgv_[0, LastRow - 1].Value = lineTestSetting.Name;
					_dgv_[1, LastRow - 1].Value = lineTestSetting.strDefaultValue;
				}
			}
			foreach (DataGridViewColumn Dut in _dgv_.Columns)
			{
				Dut.SortMode = DataGridViewColumnSortMode.NotSortable;
			}
			_dgv_.ResumeLayout();
			// The handler is attached after the rows are filled, so filling the grid does not
			// raise PaintingSPEC_CellValueChanged.
			_dgv_.CellValueChanged += this.PaintingSPEC_CellValueChanged;
		}
	}
}
