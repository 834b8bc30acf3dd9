/*
 * Lets a user build a test pattern of lines or dots on a panel whose four corners are given in
 * millimetres, preview it, and turn it into a pattern file for the selected device. Entries are
 * typed as offsets from the left-top corner or read from a CSV. They are listed in
 * listView_Pattern and drawn onto an off-screen bitmap that the panel paints. Generation adds the
 * left-top corner to every offset and hands the point list to the device's GenDPSFIle. LoadDPSFile
 * then reads Pattern.dps back and queues the resulting pattern settings on the device. The list
 * view is the shared record: saving, redrawing and generating all read its five columns by
 * position.
 */
using CommonExt;
using TalvaVan;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ThirdPartyTools;

namespace ITS_Studio.AllForms
{
	public class GenSpecialPattern : Form
	{
		/// <summary>
		/// Corner coordinates in mm, filled only by the eight-argument constructor. Generation and
		/// CSV loading add dLeftTopX and dLeftTopY to every offset.
		/// </summary>
		private double dLeftTopX;

		private double dLeftTopY;

		private double dRightTopX;

		private double dRightTopY;

		private double dLeftButtomX;

		private double dLeftButtomY;

		private double dRightButtomX;

		private double dRightButtomY;

		/// <summary>
		/// Panel size in mm. DrawPattern divides by these to scale offsets to pixels, and Load uses
		/// them as the bounds of the offset inputs.
		/// </summary>
		private double dPhyWidth;

		private double dPhyHeight;

		/// <summary>
		/// Index into UI_GBV.mDev that picks the device whose pattern tool writes and loads the
		/// pattern file.
		/// </summary>
		private int m_iSelectedDev;

		/// <summary>
		/// Off-screen drawing that holds every shape added since the last reset. A new blank bitmap
		/// replaces it on a style change and on delete, and panelDraw_Paint copies it to the
		/// screen.
		/// </summary>
		private Bitmap bmp_Pattern;

		private Graphics grpDraw;

		/// <summary>
		/// Line or Dot, set by radio_CheckedChanged. Drawing, saving, CSV loading and generation
		/// read it to decide how each row is treated.
		/// </summary>
		private Pattern_Style PatternStyle;

		private IContainer components;

		private SplitContainer splitContainer1;

		private SplitContainer splitContainer2;

		private TableLayoutPanel tableLayoutPanel1;

		private Label label1;

		private Label label2;

		private NumericUpDown numOffsetX;

		private NumericUpDown numOffsetY;

		private Label lb_StartX;

		private Label lb_StartY;

		private NumericUpDown num_StartX;

		private NumericUpDown num_StartY;

		private Label lb_EndX;

		private Label lb_EndY;

		private NumericUpDown num_EndX;

		private NumericUpDown num_EndY;

		private Button btn_AddLine;

		private Button btn_AddDot;

		private Button btn_SaveAsCsv;

		private Button btn_LoadCsv;

		private TableLayoutPanel tableLayoutPanel11;

		private Label label7;

		private Label label8;

		private Label label9;

		private Label label10;

		private TextBox txt_LeftTop_X;

		private Label label23;

		private Label label18;

		private Label label19;

		private Label label20;

		private Label label21;

		private Label label22;

		private Label label24;

		private Label label25;

		private Label label26;

		private Label label27;

		private Label label28;

		private Label label29;

		private TextBox txt_LeftTop_Y;

		private TextBox txt_LeftButtom_X;

		private TextBox txt_LeftButtom_Y;

		private TextBox txt_RightTop_X;

		private TextBox txt_RightTop_Y;

		private TextBox txt_RightButtom_X;

		private TextBox txt_RightButtom_Y;

		private Label label11;

		private Label label12;

		private Label label13;

		private Label label14;

		private SplitContainer splitContainer3;

		private ListView listView_Pattern;

		private ColumnHeader columnHeader1;

		private ColumnHeader columnHeader2;

		private ColumnHeader columnHeader3;

		private ColumnHeader columnHeader4;

		private ColumnHeader columnHeader5;

		private Button btn_GenPattern;

		private RadioButton radio_Line;

		private RadioButton radio_Dot;

		private Label label3;

		private Label label4;

		private Label lb_Width;

		private Label lb_Height;

		private Panel panelDraw;

		private SaveFileDialog saveCsvDialog;

		/// <summary>
		/// Must be set before Gen Pattern or Load CSV, since both index UI_GBV.mDev with it;
		/// nothing here checks the range.
		/// </summary>
		public int SelectedDev
		{
			get
			{
				return this.m_iSelectedDev;
			}
			set
			{
				this.m_iSelectedDev = value;
			}
		}

		/// <summary>
		/// Points sent to GenDPSFIle, in file order. It is filled just before each generation and
		/// cleared right after, so it is empty between runs.
		/// </summary>
		private List<DataFormat> lsPointData = new List<DataFormat>();

		/// <summary>
		/// The corner boxes still show the designer's default texts, but those texts are never
		/// parsed, so the shown corners differ from the stored values.
		/// </summary>
		public GenSpecialPattern()
		{
			this.InitializeComponent();
		}

		public GenSpecialPattern(string sLeftTopX, string sLeftTopY, string sRightTopX, string sRightTopY, string sLeftButtomX, string sLeftButtomY, string sRightButtomX, string sRightButtomY)
		{
			this.InitializeComponent();
			this.txt_LeftTop_X.Text = sLeftTopX;
			this.txt_LeftTop_Y.Text = sLeftTopY;
			this.txt_RightTop_X.Text = sRightTopX;
			this.txt_RightTop_Y.Text = sRightTopY;
			this.txt_LeftButtom_X.Text = sLeftButtomX;
			this.txt_LeftButtom_Y.Text = sLeftButtomY;
			this.txt_RightButtom_X.Text = sRightButtomX;
			this.txt_RightButtom_Y.Text = sRightButtomY;
			this.dLeftTopX = Convert.ToDouble(sLeftTopX);
			this.dLeftTopY = Convert.ToDouble(sLeftTopY);
			this.dRightTopX = Convert.ToDouble(sRightTopX);
			this.dRightTopY = Convert.ToDouble(sRightTopY);
			this.dLeftButtomX = Convert.ToDouble(sLeftButtomX);
			this.dLeftButtomY = Convert.ToDouble(sLeftButtomY);
			this.dRightButtomX = Convert.ToDouble(sRightButtomX);
			this.dRightButtomY = Convert.ToDouble(sRightButtomY);
			// Width comes from the top edge and height from the left edge. Example: corners
			// 279.8/284.7 and 486.8/592.7 give 207.0 by 308.0 mm. The parameterless constructor
			// leaves both at zero.
			this.dPhyWidth = this.dRightTopX - this.dLeftTopX;
			this.dPhyHeight = this.dLeftButtomY - this.dLeftTopY;
		}

		/// <summary>
		/// Runs when the form loads: it picks the Line style and shows width and height with three
		/// decimals, e.g. 207 shows as 207.000.
		/// </summary>
		private void GenSpecialPattern_Load(object sender, EventArgs e)
		{
			this.bmp_Pattern = new Bitmap(this.panelDraw.Width, this.panelDraw.Height);
			this.listView_Pattern.Items.Clear();
			// Setting Checked raises radio_CheckedChanged, which resets the bitmap and the list.
			// The list is still empty here, so no prompt appears.
			this.radio_Line.Checked = true;
			this.PatternStyle = Pattern_Style.Line;
			this.lb_Width.Text = this.dPhyWidth.ToString("#0.000");
			this.lb_Height.Text = this.dPhyHeight.ToString("#0.000");
			this.lsPointData.Clear();
			// Entries are offsets from the left-top corner, so each range runs from minus to plus
			// the panel size. With zero size the range collapses to zero.
			this.num_StartX.Maximum = (decimal)this.dPhyWidth;
			this.num_StartX.Minimum = (decimal)(-this.dPhyWidth);
			this.num_StartY.Maximum = (decimal)this.dPhyHeight;
			this.num_StartY.Minimum = (decimal)(-this.dPhyHeight);
			this.num_EndX.Maximum = (decimal)this.dPhyWidth;
			this.num_EndX.Minimum = (decimal)(-this.dPhyWidth);
			this.num_EndY.Maximum = (decimal)this.dPhyHeight;
			this.num_EndY.Minimum = (decimal)(-this.dPhyHeight);
		}

		/// <summary>
		/// Draws one shape onto bmp_Pattern in the current style. Offsets are measured from the
		/// panel's left-top corner, so offset 0,0 maps to pixel 0,0, and negative offsets map to
		/// negative pixels outside the drawing.
		/// </summary>
		private void DrawPattern(double dStartX, double dStartY, double dEndX, double dEndY)
		{
			Pen pen = new Pen(Color.Red, 2f);
			if (this.PatternStyle == Pattern_Style.Line)
			{
				// Scales mm to pixels across the whole panel, and the int cast truncates. Example:
				// 103.5 mm on a 207 mm width and a 733 px panel gives 366 px.
				Point point = new Point((int)(dStartX / this.dPhyWidth * (double)this.panelDraw.Width), (int)(dStartY / this.dPhyHeight * (double)this.panelDraw.Height));
				Point point2 = new Point((int)(dEndX / this.dPhyWidth * (double)this.panelDraw.Width), (int)(dEndY / this.dPhyHeight * (double)this.panelDraw.Height));
				// The bitmap is the lasting drawing. Each call adds to it and nothing is erased,
				// so removing shapes needs a new bitmap.
				using (this.grpDraw = Graphics.FromImage(this.bmp_Pattern))
				{
					this.grpDraw.DrawLine(pen, point, point2);
				}
			}
			else
			{
				using (this.grpDraw = Graphics.FromImage(this.bmp_Pattern))
				{
					// Shifting by 2 centres the 4×4 dot on the point. End coordinates are ignored
					// for dots.
					this.grpDraw.FillEllipse(Brushes.Red, (int)(dStartX / this.dPhyWidth * (double)this.panelDraw.Width - 2.0), (int)(dStartY / this.dPhyHeight * (double)this.panelDraw.Height - 2.0), 4, 4);
				}
			}
			// Invalidate makes panelDraw_Paint copy the bitmap onto the panel.
			this.panelDraw.Invalidate();
		}

		/// <summary>
		/// Parses Pattern.dps in the current directory into a Pattern_Format and makes it the
		/// device's only queued pattern test, after raising the device's isLoadDPSGolden flag. The
		/// file is cut into blocks that each start at a line holding "[ActivePen". Each block's
		/// PointType line decides whether it adds a line start, a line end or a dot.
		/// </summary>
		private void LoadDPSFile()
		{
			((CtrlILIDevice_Base)UI_GBV.mDev[this.m_iSelectedDev]).m_GBV.Globe_Multi._PanelTestTool.isLoadDPSGolden = true;
			Pattern_Format value = default(Pattern_Format);
			string str = Path.Combine(".", "Pattern.dps");
			value.sURL = str;
			value.iNumber = new List<int>();
			value.iMax_X = new List<int>();
			value.iMax_Y = new List<int>();
			value.StartX = new List<double>();
			value.StartY = new List<double>();
			value.EndX = new List<double>();
			value.EndY = new List<double>();
			value.isContinuouslyDrawing = false;
			value.isDrawingCircle = false;
			StreamReader streamReader = new StreamReader(str);
			string text = streamReader.ReadToEnd();
			streamReader.Close();
			// Splitting on the CR and LF characters with RemoveEmptyEntries drops blank lines, so
			// every index below counts non-empty lines only.
			List<string> list = (from x in text.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)
			select x).ToList();
			// A header's name is the text before the first comma on each line containing
			// "[ActivePen".
			List<string> list2 = (from x in list.FindAll((string s) => s.Contains("[ActivePen"))
			select x.Split(new char[]{
				','
			})[0].Trim()).ToList();
			// Line index where each header block starts, in file order.
			List<int> list3 = new List<int>();
			foreach (string item in list2)
			{
				string Keyword = item.Replace("[", "").Replace("]", "");
				// FindIndex returns the first line containing the bracketed header text, so the
				// result is that header's position among the non-empty lines.
				list3.Add(list.FindIndex((string x) => x.Contains("[" + Keyword)));
			}
			List<List<string>> list4 = new List<List<string>>();
			int num = 0;
			// One 9×9 entry covers the whole pattern, matching the iMaxX and iMaxY written into
			// each point.
			value.iMax_X.Add(9);
			value.iMax_Y.Add(9);
			for (int i = 0; i < list3.Count; i++)
			{
				int index = list3[i];
				if (i == 0)
				{
					num = ((list3.Count > 1) ? (list3[i + 1] - index - 1) : (list.Count - index));
				}
				// Each block begins with its own header line.
				List<string> collection = list.GetRange(index, num);
				list4.Add(new List<string>(collection));
			}
			// Counts finished shapes, giving iNumber values 1, 2, 3 and so on; a start point alone
			// adds no number.
			int num2 = 0;
			// Each block needs a PointType line and lines containing "X=" and "Y=". Find returns
			// the first matching line, and a block without one throws. Replace strips the prefix
			// before the value is parsed.
			foreach (List<string> item2 in list4)
			{
				Predicate<string> match = (string x) => x.Contains("PointType");
				// Checks run in the order "1", "3", "0" on the PointType line, so a line
				// containing "1" counts as a start point even if it also contains "3" or "0". Type
				// 1 adds only a start, type 3 adds only an end and counts one shape, and type 0
				// adds a dot whose start equals its end.
				if (item2.Find(match).Contains("1"))
				{
					Predicate<string> match2 = (string x) => x.Contains("X=");
					Predicate<string> match3 = (string x) => x.Contains("Y=");
					value.StartX.Add(Convert.ToDouble(item2.Find(match2).Replace("X=", "")));
					value.StartY.Add(Convert.ToDouble(item2.Find(match3).Replace("Y=", "")));
				}
				else if (item2.Find(match).Contains("3"))
				{
					Predicate<string> match4 = (string x) => x.Contains("X=");
					Predicate<string> match5 = (string x) => x.Contains("Y=");
					value.EndX.Add(Convert.ToDouble(item2.Find(match4).Replace("X=", "")));
					value.EndY.Add(Convert.ToDouble(item2.Find(match5).Replace("Y=", "")));
					value.iNumber.Add(++num2);
					// The format's style ends up following the last line end or dot read.
					value.PatternStyle = Pattern_Style.Line;
				}
				else if (item2.Find(match).Contains("0"))
				{
					Predicate<string> match6 = (string x) => x.Contains("X=");
					Predicate<string> match7 = (string x) => x.Contains("Y=");
					Predicate<string> match8 = (string x) => x.Contains("X=");
					Predicate<string> match9 = (string x) => x.Contains("Y=");
					value.StartX.Add(Convert.ToDouble(item2.Find(match6).Replace("X=", "")));
					value.StartY.Add(Convert.ToDouble(item2.Find(match7).Replace("Y=", "")));
					value.EndX.Add(Convert.ToDouble(item2.Find(match8).Replace("X=", "")));
					value.EndY.Add(Convert.ToDouble(item2.Find(match9).Replace("Y=", "")));
					value.iNumber.Add(++num2);
					value.PatternStyle = Pattern_Style.Dot;
				}
			}
			((CtrlILIDevice_Base)UI_GBV.mDev[this.m_iSelectedDev]).LocalVariable.PanelTestTool_Var.PatternSettingVar.PatternFormat = value;
			((CtrlILIDevice_Base)UI_GBV.mDev[this.m_iSelectedDev]).LocalVariable.VarPanelTest_Multi.PatternTestQueue.Clear();
			((CtrlILIDevice_Base)UI_GBV.mDev[this.m_iSelectedDev]).LocalVariable.VarPanelTest_Multi.PatternTestQueue.Enqueue(((CtrlILIDevice_Base)UI_GBV.mDev[this.m_iSelectedDev]).LocalVariable.PanelTestTool_Var.PatternSettingVar);
		}

		/// <summary>
		/// Adds a row whose ID is the row count plus one and draws it at once; IDs stay 1 to n
		/// because deletion renumbers them.
		/// </summary>
		private void btn_AddLine_Click(object sender, EventArgs e)
		{
			int num = this.listView_Pattern.Items.Count + 1;
			ListViewItem listViewItem = new ListViewItem(num.ToString());
			listViewItem.SubItems.Add(this.num_StartX.Value.ToString());
			listViewItem.SubItems.Add(this.num_StartY.Value.ToString());
			listViewItem.SubItems.Add(this.num_EndX.Value.ToString());
			listViewItem.SubItems.Add(this.num_EndY.Value.ToString());
			this.listView_Pattern.Items.Add(listViewItem);
			this.DrawPattern((double)this.num_StartX.Value, (double)this.num_StartY.Value, (double)this.num_EndX.Value, (double)this.num_EndY.Value);
		}

		/// <summary>
		/// For a dot only the start inputs matter. DrawPattern also receives the hidden End values
		/// but ignores them in Dot style.
		/// </summary>
		private void btn_AddDot_Click(object sender, EventArgs e)
		{
			int num = this.listView_Pattern.Items.Count + 1;
			ListViewItem listViewItem = new ListViewItem(num.ToString());
			listViewItem.SubItems.Add(this.num_StartX.Value.ToString());
			listViewItem.SubItems.Add(this.num_StartY.Value.ToString());
			// Dot rows repeat the start point in the End columns so every row has five columns.
			// Saving, redrawing and generation all read these columns by position.
			listViewItem.SubItems.Add(this.num_StartX.Value.ToString());
			listViewItem.SubItems.Add(this.num_StartY.Value.ToString());
			this.listView_Pattern.Items.Add(listViewItem);
			this.DrawPattern((double)this.num_StartX.Value, (double)this.num_StartY.Value, (double)this.num_EndX.Value, (double)this.num_EndY.Value);
		}

		/// <summary>
		/// Turns every list row into absolute points, writes them through the device's GenDPSFIle
		/// under the name "Pattern", and loads the result back.
		/// </summary>
		private void btn_GenPattern_Click(object sender, EventArgs e)
		{
			// An empty list produces no file and no message.
			if (this.listView_Pattern.Items.Count <= 0)
			{
				return;
			}
			DataFormat item;
			DataFormat item2;
			foreach (ListViewItem listViewItem in this.listView_Pattern.Items)
			{
				// The current style applies to every row. Switching style clears the list, so rows
				// never mix styles.
				if (this.PatternStyle == Pattern_Style.Dot)
				{
					item = default(DataFormat);
					item.pointType = PointType.Dot;
					// Absolute position is the left-top corner plus the row offset. Example: an
					// offset of 10 with a left-top X of 279.8 gives 289.8.
					item.location = new PointD(this.dLeftTopX + Convert.ToDouble(listViewItem.SubItems[1].Text), this.dLeftTopY + Convert.ToDouble(listViewItem.SubItems[2].Text));
					item.Machinelocation = new Point(0, 0);
					item.iMaxX = 9;
					item.iMaxY = 9;
					this.lsPointData.Add(item);
				}
				else
				{
					item2 = default(DataFormat);
					// A line becomes a Down at its start followed by an Up at its end, and the
					// pair must stay in this order.
					item2.pointType = PointType.LineStart;
					item2.location = new PointD(this.dLeftTopX + Convert.ToDouble(listViewItem.SubItems[1].Text), this.dLeftTopY + Convert.ToDouble(listViewItem.SubItems[2].Text));
					item2.Machinelocation = new Point(0, 0);
					item2.iMaxX = 9;
					item2.iMaxY = 9;
					this.lsPointData.Add(item2);
					item2 = default(DataFormat);
					item2.pointType = PointType.LineEnd;
					item2.location = new PointD(this.dLeftTopX + Convert.ToDouble(listViewItem.SubItems[3].Text), this.dLeftTopY + Convert.ToDouble(listViewItem.SubItems[4].Text));
					item2.Machinelocation = new Point(0, 0);
					item2.iMaxX = 9;
					item2.iMaxY = 9;
					this.lsPointData.Add(item2);
				}
			}
			((CtrlILIDevice_Base)UI_GBV.mDev[this.m_iSelectedDev]).m_GBV.Globe_Multi._PanelTestTool.GenDPSFIle(this.lsPointData, "Pattern");
			// LoadDPSFile reads the file GenDPSFIle just wrote, so it must run after it. Clearing
			// the point list afterwards keeps the next generation from repeating these points.
			this.LoadDPSFile();
			this.lsPointData.Clear();
			MessageBox.Show("Pattern產生完成!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Writes the list's offsets, not absolute positions, so corners take effect only when the
		/// file is loaded. It does nothing when the list is empty.
		/// </summary>
		private void btn_SaveAsCsv_Click(object sender, EventArgs e)
		{
			if (this.listView_Pattern.Items.Count <= 0)
			{
				return;
			}
			// The dialog opens in the process's current directory and suggests Test.csv;
			// cancelling writes nothing and shows no message.
			this.saveCsvDialog.InitialDirectory = Environment.CurrentDirectory;
			this.saveCsvDialog.Filter = "Pattern Data(.csv)|*.csv";
			this.saveCsvDialog.Title = "Save a Pattern Data";
			this.saveCsvDialog.FileName = "Test.csv";
			if (this.saveCsvDialog.ShowDialog() == DialogResult.OK)
			{
				// StreamWriter with only a path overwrites an existing file of that name.
				using (StreamWriter streamWriter = new StreamWriter(this.saveCsvDialog.FileName))
				{
					foreach (ListViewItem item in this.listView_Pattern.Items)
					{
						// The CSV holds one "x,y" line per dot, or two per line shape (start then
						// end), with no style marker. Loading pairs lines the same way, so a file
						// must be loaded under the style it was saved with.
						streamWriter.WriteLine(string.Format("{0},{1}", item.SubItems[1].Text, item.SubItems[2].Text));
						if (this.PatternStyle == Pattern_Style.Line)
						{
							streamWriter.WriteLine(string.Format("{0},{1}", item.SubItems[3].Text, item.SubItems[4].Text));
						}
					}
					streamWriter.Close();
				}
				MessageBox.Show("Pattern存檔完成!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Reads offset pairs from a chosen CSV under the current style and adds them to the list
		/// and the drawing. It then generates and loads the pattern file from them at once, as Gen
		/// Pattern does.
		/// </summary>
		private void btn_LoadCsv_Click(object sender, EventArgs e)
		{
			string filePath = string.Empty;
			if (!this.SelectFile("CSV (*.csv)|*.csv", ITS_Directory.Tool_CurrentDirectory, out filePath))
			{
				MessageBox.Show("Select File Fail", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			StreamReader streamReader = new StreamReader(filePath);
			// Points read here are appended to the list view, but the generated file holds only
			// the points from this file.
			DataFormat item = default(DataFormat);
			// In Dot style each CSV line is one dot. Each line is split on commas and only its
			// first two fields are used, so a line with fewer than two fields, or a field that is
			// not a number, throws.
			if (this.PatternStyle != Pattern_Style.Line)
			{
				while (!streamReader.EndOfStream)
				{
					string text = streamReader.ReadLine();
					text.Replace("\r\n", "");
					string[] array = text.Split(new char[]{
						','
					});
					item = default(DataFormat);
					item.pointType = PointType.Dot;
					item.location = new PointD(this.dLeftTopX + Convert.ToDouble(array[0]), this.dLeftTopY + Convert.ToDouble(array[1]));
					item.Machinelocation = new Point(0, 0);
					item.iMaxX = 9;
					item.iMaxY = 9;
					this.lsPointData.Add(item);
					int num2 = this.listView_Pattern.Items.Count + 1;
					ListViewItem listViewItem2 = new ListViewItem(num2.ToString());
					listViewItem2.SubItems.Add(array[0]);
					listViewItem2.SubItems.Add(array[1]);
					listViewItem2.SubItems.Add(array[0]);
					listViewItem2.SubItems.Add(array[1]);
					this.listView_Pattern.Items.Add(listViewItem2);
					this.DrawPattern(Convert.ToDouble(array[0]), Convert.ToDouble(array[1]), Convert.ToDouble(array[0]), Convert.ToDouble(array[1]));
				}
			}
			else
			{
				while (!streamReader.EndOfStream)
				{
					string text2 = streamReader.ReadLine();
					text2.Replace("\r\n", "");
					string[] array2 = text2.Split(new char[]{
						','
					});
					item = default(DataFormat);
					item.pointType = PointType.LineStart;
					item.location = new PointD(this.dLeftTopX + Convert.ToDouble(array2[0]), this.dLeftTopY + Convert.ToDouble(array2[1]));
					item.Machinelocation = new Point(0, 0);
					item.iMaxX = 9;
					item.iMaxY = 9;
					this.lsPointData.Add(item);
					// The second ReadLine takes the end point of the same line shape.
					string text3 = streamReader.ReadLine();
					// With an odd line count, the last start has no end. Its point is taken back
					// out and reading stops, so that start never reaches the list view or the
					// drawing.
					if (text3 == null)
					{
						this.lsPointData.RemoveAt(this.lsPointData.Count - 1);
						break;
					}
					text3.Replace("\r\n", "");
					string[] array3 = text3.Split(new char[]{
						','
					});
					item = default(DataFormat);
					item.pointType = PointType.LineEnd;
					item.location = new PointD(this.dLeftTopX + Convert.ToDouble(array3[0]), this.dLeftTopY + Convert.ToDouble(array3[1]));
					item.Machinelocation = new Point(0, 0);
					item.iMaxX = 9;
					item.iMaxY = 9;
					this.lsPointData.Add(item);
					int num = this.listView_Pattern.Items.Count + 1;
					ListViewItem listViewItem = new ListViewItem(num.ToString());
					listViewItem.SubItems.Add(array2[0]);
					listViewItem.SubItems.Add(array2[1]);
					listViewItem.SubItems.Add(array3[0]);
					listViewItem.SubItems.Add(array3[1]);
					this.listView_Pattern.Items.Add(listViewItem);
					this.DrawPattern(Convert.ToDouble(array2[0]), Convert.ToDouble(array2[1]), Convert.ToDouble(array3[0]), Convert.ToDouble(array3[1]));
				}
			}
			// If the file had no lines, GenDPSFIle still receives an empty point list.
			streamReader.Close();
			((CtrlILIDevice_Base)UI_GBV.mDev[this.m_iSelectedDev]).m_GBV.Globe_Multi._PanelTestTool.GenDPSFIle(this.lsPointData, "Pattern");
			this.LoadDPSFile();
			this.lsPointData.Clear();
			MessageBox.Show("Pattern產生完成!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Shows a single-file open dialog that accepts only an existing file and returns the
		/// chosen path through FileName. It returns false when the user does not press OK.
		/// </summary>
		private bool SelectFile(string strFilter, string strInitialDirectory, out string FileName)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = strFilter;
			openFileDialog.InitialDirectory = strInitialDirectory;
			openFileDialog.FileName = "";
			openFileDialog.CheckFileExists = true;
			openFileDialog.CheckPathExists = true;
			openFileDialog.Multiselect = false;
			// Set before the dialog so the out parameter is empty on cancel.
			FileName = "";
			if (openFileDialog.ShowDialog(this) != DialogResult.OK)
			{
				return false;
			}
			FileName = openFileDialog.FileName;
			return true;
		}

		/// <summary>
		/// Wired to both radio buttons. When the list is empty or the user confirms, it starts a
		/// blank drawing, empties the list and shows only the controls the chosen style uses. Line
		/// style gets Add Line and the End inputs, Dot style gets Add Dot. A No answer leaves the
		/// list, the drawing and PatternStyle unchanged.
		/// </summary>
		private void radio_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton radioButton = sender as RadioButton;
			// The handler fires for both the cleared and the set radio button, and the style
			// follows the sender's name either way, so the last event of the pair decides it. Once
			// the list is cleared, the second event shows no prompt.
			if (this.listView_Pattern.Items.Count != 0 && MessageBox.Show("切換Style會清空現有資料，確定繼續嗎?", "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
			{
				return;
			}
			this.bmp_Pattern = new Bitmap(this.panelDraw.Width, this.panelDraw.Height);
			this.panelDraw.Invalidate();
			this.listView_Pattern.Items.Clear();
			// The style is chosen by comparing the sender's control name, so renaming radio_Line
			// would make both buttons select Dot.
			bool flag = radioButton.Name == "radio_Line";
			this.PatternStyle = (flag ? Pattern_Style.Line : Pattern_Style.Dot);
			this.btn_AddLine.Visible = flag;
			this.btn_AddDot.Visible = !flag;
			this.lb_EndX.Visible = flag;
			this.lb_EndY.Visible = flag;
			this.num_EndX.Visible = flag;
			this.num_EndY.Visible = flag;
		}

		/// <summary>
		/// Rebuilds the list from the given rows in their order, with IDs 1 to n. It then draws
		/// every row again, in the current style, on a new blank bitmap.
		/// </summary>
		private void ReDrawlistViewPatternData(List<ListViewItem> lsItem)
		{
			this.listView_Pattern.Items.Clear();
			for (int i = 0; i < lsItem.Count; i++)
			{
				ListViewItem listViewItem = new ListViewItem((i + 1).ToString());
				listViewItem.SubItems.Add(lsItem[i].SubItems[1]);
				listViewItem.SubItems.Add(lsItem[i].SubItems[2]);
				listViewItem.SubItems.Add(lsItem[i].SubItems[3]);
				listViewItem.SubItems.Add(lsItem[i].SubItems[4]);
				this.listView_Pattern.Items.Add(listViewItem);
			}
			this.bmp_Pattern = new Bitmap(this.panelDraw.Width, this.panelDraw.Height);
			this.panelDraw.Invalidate();
			foreach (ListViewItem listViewItem2 in this.listView_Pattern.Items)
			{
				this.DrawPattern(Convert.ToDouble(listViewItem2.SubItems[1].Text), Convert.ToDouble(listViewItem2.SubItems[2].Text), Convert.ToDouble(listViewItem2.SubItems[3].Text), Convert.ToDouble(listViewItem2.SubItems[4].Text));
			}
		}

		/// <summary>
		/// Acts only on the Delete key: it removes every selected row and passes the rest on in
		/// their order.
		/// </summary>
		private void listView_Pattern_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				List<ListViewItem> list = new List<ListViewItem>();
				for (int i = 0; i < this.listView_Pattern.Items.Count; i++)
				{
					// Removing shifts later items down, so i is stepped back to test the item now
					// at this index.
					if (this.listView_Pattern.Items[i].Selected)
					{
						this.listView_Pattern.Items.Remove(this.listView_Pattern.Items[i]);
						i--;
					}
					else
					{
						list.Add(this.listView_Pattern.Items[i]);
					}
				}
				// Rebuilding renumbers IDs from 1 and redraws the remaining shapes on a fresh
				// bitmap.
				this.ReDrawlistViewPatternData(list);
			}
		}

		/// <summary>
		/// Copies the whole bitmap to the panel's top-left corner on each paint. The panel's silver
		/// background shows through wherever nothing has been drawn.
		/// </summary>
		private void panelDraw_Paint(object sender, PaintEventArgs e)
		{
			Graphics graphics = this.panelDraw.CreateGraphics();
			graphics.DrawImage(this.bmp_Pattern, 0, 0);
		}

		/// <summary>
		/// Disposes the designer's component container when disposing is true, then lets the base
		/// form release itself and its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: a 190-pixel column of inputs and buttons on the left, and on the
		/// right the drawing panel above the corner boxes and the pattern list. The offset inputs
		/// and their labels are hidden and the corner boxes are disabled. The Start and End inputs
		/// allow three decimals, a 0.01 step and a range of ±9999, which Load narrows. The event
		/// handlers above are attached here.
		/// </summary>
		private void InitializeComponent()
		{
			this.splitContainer1 = new SplitContainer();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.label1 = new Label();
			this.label2 = new Label();
			this.numOffsetY = new NumericUpDown();
			this.numOffsetX = new NumericUpDown();
			this.lb_StartX = new Label();
			this.num_StartX = new NumericUpDown();
			this.lb_EndX = new Label();
			this.num_EndX = new NumericUpDown();
			this.lb_StartY = new Label();
			this.num_StartY = new NumericUpDown();
			this.lb_EndY = new Label();
			this.num_EndY = new NumericUpDown();
			this.btn_SaveAsCsv = new Button();
			this.btn_LoadCsv = new Button();
			this.btn_GenPattern = new Button();
			this.btn_AddDot = new Button();
			this.btn_AddLine = new Button();
			this.radio_Dot = new RadioButton();
			this.radio_Line = new RadioButton();
			this.label3 = new Label();
			this.label4 = new Label();
			this.lb_Width = new Label();
			this.lb_Height = new Label();
			this.splitContainer2 = new SplitContainer();
			this.panelDraw = new Panel();
			this.splitContainer3 = new SplitContainer();
			this.tableLayoutPanel11 = new TableLayoutPanel();
			this.label7 = new Label();
			this.label8 = new Label();
			this.label9 = new Label();
			this.label10 = new Label();
			this.txt_LeftTop_X = new TextBox();
			this.label23 = new Label();
			this.label18 = new Label();
			this.label19 = new Label();
			this.label20 = new Label();
			this.label21 = new Label();
			this.label22 = new Label();
			this.label24 = new Label();
			this.label25 = new Label();
			this.label26 = new Label();
			this.label27 = new Label();
			this.label28 = new Label();
			this.label29 = new Label();
			this.txt_LeftTop_Y = new TextBox();
			this.txt_LeftButtom_X = new TextBox();
			this.txt_LeftButtom_Y = new TextBox();
			this.txt_RightTop_X = new TextBox();
			this.txt_RightTop_Y = new TextBox();
			this.txt_RightButtom_X = new TextBox();
			this.txt_RightButtom_Y = new TextBox();
			this.label11 = new Label();
			this.label12 = new Label();
			this.label13 = new Label();
			this.label14 = new Label();
			this.listView_Pattern = new ListView();
			this.columnHeader1 = new ColumnHeader();
			this.columnHeader2 = new ColumnHeader();
			this.columnHeader3 = new ColumnHeader();
			this.columnHeader4 = new ColumnHeader();
			this.columnHeader5 = new ColumnHeader();
			this.saveCsvDialog = new SaveFileDialog();
			((ISupportInitialize)this.splitContainer1).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((ISupportInitialize)this.numOffsetY).BeginInit();
			((ISupportInitialize)this.numOffsetX).BeginInit();
			((ISupportInitialize)this.num_StartX).BeginInit();
			((ISupportInitialize)this.num_EndX).BeginInit();
			((ISupportInitialize)this.num_StartY).BeginInit();
			((ISupportInitialize)this.num_EndY).BeginInit();
			((ISupportInitialize)this.splitContainer2).BeginInit();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			((ISupportInitialize)this.splitContainer3).BeginInit();
			this.splitContainer3.Panel1.SuspendLayout();
			this.splitContainer3.Panel2.SuspendLayout();
			this.splitContainer3.SuspendLayout();
			this.tableLayoutPanel11.SuspendLayout();
			base.SuspendLayout();
			this.splitContainer1.Dock = DockStyle.Fill;
			this.splitContainer1.Location = new Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel1);
			this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
			this.splitContainer1.Size = new Size(927, 576);
			this.splitContainer1.SplitterDistance = 190;
			this.splitContainer1.TabIndex = 0;
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 42.10526f));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35.78947f));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 22.63158f));
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.label2, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.numOffsetY, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.numOffsetX, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.lb_StartX, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.num_StartX, 0, 6);
			this.tableLayoutPanel1.Controls.Add(this.lb_EndX, 0, 7);
			this.tableLayoutPanel1.Controls.Add(this.num_EndX, 0, 8);
			this.tableLayoutPanel1.Controls.Add(this.lb_StartY, 1, 5);
			this.tableLayoutPanel1.Controls.Add(this.num_StartY, 1, 6);
			this.tableLayoutPanel1.Controls.Add(this.lb_EndY, 1, 7);
			this.tableLayoutPanel1.Controls.Add(this.num_EndY, 1, 8);
			this.tableLayoutPanel1.Controls.Add(this.btn_SaveAsCsv, 0, 23);
			this.tableLayoutPanel1.Controls.Add(this.btn_LoadCsv, 0, 24);
			this.tableLayoutPanel1.Controls.Add(this.btn_GenPattern, 0, 21);
			this.tableLayoutPanel1.Controls.Add(this.btn_AddDot, 0, 19);
			this.tableLayoutPanel1.Controls.Add(this.btn_AddLine, 0, 18);
			this.tableLayoutPanel1.Controls.Add(this.radio_Dot, 0, 14);
			this.tableLayoutPanel1.Controls.Add(this.radio_Line, 0, 13);
			this.tableLayoutPanel1.Controls.Add(this.label3, 0, 11);
			this.tableLayoutPanel1.Controls.Add(this.label4, 0, 12);
			this.tableLayoutPanel1.Controls.Add(this.lb_Width, 1, 11);
			this.tableLayoutPanel1.Controls.Add(this.lb_Height, 1, 12);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Font = new Font("新細明體", 12f);
			this.tableLayoutPanel1.Location = new Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 26;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 15f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 26f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 43f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 19f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 18f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 23f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 8f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 47f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 8f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 50f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 48f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 223f));
			this.tableLayoutPanel1.Size = new Size(190, 576);
			this.tableLayoutPanel1.TabIndex = 0;
			this.label1.AutoSize = true;
			this.label1.Dock = DockStyle.Fill;
			this.label1.Font = new Font("新細明體", 10f);
			this.label1.Location = new Point(3, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(73, 29);
			this.label1.TabIndex = 0;
			this.label1.Text = "Offset_X";
			this.label1.TextAlign = ContentAlignment.MiddleCenter;
			this.label1.Visible = false;
			this.label2.AutoSize = true;
			this.label2.Dock = DockStyle.Fill;
			this.label2.Font = new Font("新細明體", 10f);
			this.label2.Location = new Point(3, 29);
			this.label2.Name = "label2";
			this.label2.Size = new Size(73, 28);
			this.label2.TabIndex = 1;
			this.label2.Text = "Offset_Y";
			this.label2.TextAlign = ContentAlignment.MiddleCenter;
			this.label2.Visible = false;
			this.numOffsetY.Dock = DockStyle.Fill;
			this.numOffsetY.Font = new Font("新細明體", 9f);
			this.numOffsetY.Location = new Point(82, 32);
			this.numOffsetY.Maximum = new decimal(new int[]
			{
				9999,
				0,
				0,
				0
			});
			this.numOffsetY.Minimum = new decimal(new int[]
			{
				9999,
				0,
				0,
				-2147483648
			});
			this.numOffsetY.Name = "numOffsetY";
			this.numOffsetY.Size = new Size(61, 22);
			this.numOffsetY.TabIndex = 3;
			this.numOffsetY.TextAlign = HorizontalAlignment.Center;
			this.numOffsetY.Visible = false;
			this.numOffsetX.Dock = DockStyle.Fill;
			this.numOffsetX.Font = new Font("新細明體", 9f);
			this.numOffsetX.Location = new Point(82, 3);
			this.numOffsetX.Maximum = new decimal(new int[]
			{
				9999,
				0,
				0,
				0
			});
			this.numOffsetX.Minimum = new decimal(new int[]
			{
				9999,
				0,
				0,
				-2147483648
			});
			this.numOffsetX.Name = "numOffsetX";
			this.numOffsetX.Size = new Size(61, 22);
			this.numOffsetX.TabIndex = 2;
			this.numOffsetX.TextAlign = HorizontalAlignment.Center;
			this.numOffsetX.Visible = false;
			this.lb_StartX.AutoSize = true;
			this.lb_StartX.Dock = DockStyle.Fill;
			this.lb_StartX.Font = new Font("新細明體", 10f);
			this.lb_StartX.Location = new Point(3, 57);
			this.lb_StartX.Name = "lb_StartX";
			this.lb_StartX.Size = new Size(73, 14);
			this.lb_StartX.TabIndex = 4;
			this.lb_StartX.Text = "Start X";
			this.lb_StartX.TextAlign = ContentAlignment.MiddleCenter;
			this.num_StartX.DecimalPlaces = 3;
			this.num_StartX.Dock = DockStyle.Fill;
			this.num_StartX.Font = new Font("新細明體", 9f);
			this.num_StartX.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				131072
			});
			this.num_StartX.Location = new Point(3, 74);
			this.num_StartX.Maximum = new decimal(new int[]
			{
				9999,
				0,
				0,
				0
			});
			this.num_StartX.Minimum = new decimal(new int[]
			{
				9999,
				0,
				0,
				-2147483648
			});
			this.num_StartX.Name = "num_StartX";
			this.num_StartX.Size = new Size(73, 22);
			this.num_StartX.TabIndex = 6;
			this.num_StartX.TextAlign = HorizontalAlignment.Center;
			this.lb_EndX.AutoSize = true;
			this.lb_EndX.Dock = DockStyle.Fill;
			this.lb_EndX.Font = new Font("新細明體", 10f);
			this.lb_EndX.Location = new Point(3, 99);
			this.lb_EndX.Name = "lb_EndX";
			this.lb_EndX.Size = new Size(73, 15);
			this.lb_EndX.TabIndex = 8;
			this.lb_EndX.Text = "End X";
			this.lb_EndX.TextAlign = ContentAlignment.MiddleCenter;
			this.num_EndX.DecimalPlaces = 3;
			this.num_EndX.Dock = DockStyle.Fill;
			this.num_EndX.Font = new Font("新細明體", 9f);
			this.num_EndX.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				131072
			});
			this.num_EndX.Location = new Point(3, 117);
			this.num_EndX.Maximum = new decimal(new int[]
			{
				9999,
				0,
				0,
				0
			});
			this.num_EndX.Minimum = new decimal(new int[]
			{
				9999,
				0,
				0,
				-2147483648
			});
			this.num_EndX.Name = "num_EndX";
			this.num_EndX.Size = new Size(73, 22);
			this.num_EndX.TabIndex = 10;
			this.num_EndX.TextAlign = HorizontalAlignment.Center;
			this.lb_StartY.AutoSize = true;
			this.lb_StartY.Dock = DockStyle.Fill;
			this.lb_StartY.Font = new Font("新細明體", 10f);
			this.lb_StartY.Location = new Point(82, 57);
			this.lb_StartY.Name = "lb_StartY";
			this.lb_StartY.Size = new Size(61, 14);
			this.lb_StartY.TabIndex = 5;
			this.lb_StartY.Text = "Start Y";
			this.lb_StartY.TextAlign = ContentAlignment.MiddleCenter;
			this.num_StartY.DecimalPlaces = 3;
			this.num_StartY.Dock = DockStyle.Fill;
			this.num_StartY.Font = new Font("新細明體", 9f);
			this.num_StartY.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				131072
			});
			this.num_StartY.Location = new Point(82, 74);
			this.num_StartY.Maximum = new decimal(new int[]
			{
				9999,
				0,
				0,
				0
			});
			this.num_StartY.Minimum = new decimal(new int[]
			{
				9999,
				0,
				0,
				-2147483648
			});
			this.num_StartY.Name = "num_StartY";
			this.num_StartY.Size = new Size(61, 22);
			this.num_StartY.TabIndex = 7;
			this.num_StartY.TextAlign = HorizontalAlignment.Center;
			this.lb_EndY.AutoSize = true;
			this.lb_EndY.Dock = DockStyle.Fill;
			this.lb_EndY.Font = new Font("新細明體", 10f);
			this.lb_EndY.Location = new Point(82, 99);
			this.lb_EndY.Name = "lb_EndY";
			this.lb_EndY.Size = new Size(61, 15);
			this.lb_EndY.TabIndex = 9;
			this.lb_EndY.Text = "End Y";
			this.lb_EndY.TextAlign = ContentAlignment.MiddleCenter;
			this.num_EndY.DecimalPlaces = 3;
			this.num_EndY.Dock = DockStyle.Fill;
			this.num_EndY.Font = new Font("新細明體", 9f);
			this.num_EndY.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				131072
			});
			this.num_EndY.Location = new Point(82, 117);
			this.num_EndY.Maximum = new decimal(new int[]
			{
				9999,
				0,
				0,
				0
			});
			this.num_EndY.Minimum = new decimal(new int[]
			{
				9999,
				0,
				0,
				-2147483648
			});
			this.num_EndY.Name = "num_EndY";
			this.num_EndY.Size = new Size(61, 22);
			this.num_EndY.TabIndex = 11;
			this.num_EndY.TextAlign = HorizontalAlignment.Center;
			this.tableLayoutPanel1.SetColumnSpan(this.btn_SaveAsCsv, 3);
			this.btn_SaveAsCsv.Dock = DockStyle.Fill;
			this.btn_SaveAsCsv.Font = new Font("新細明體", 12f);
			this.btn_SaveAsCsv.Location = new Point(3, 478);
			this.btn_SaveAsCsv.Name = "btn_SaveAsCsv";
			this.btn_SaveAsCsv.Size = new Size(184, 44);
			this.btn_SaveAsCsv.TabIndex = 15;
			this.btn_SaveAsCsv.Text = "Save as CSV";
			this.btn_SaveAsCsv.UseVisualStyleBackColor = true;
			this.btn_SaveAsCsv.Click += new EventHandler(this.btn_SaveAsCsv_Click);
			this.tableLayoutPanel1.SetColumnSpan(this.btn_LoadCsv, 3);
			this.btn_LoadCsv.Dock = DockStyle.Fill;
			this.btn_LoadCsv.Font = new Font("新細明體", 12f);
			this.btn_LoadCsv.Location = new Point(3, 528);
			this.btn_LoadCsv.Name = "btn_LoadCsv";
			this.btn_LoadCsv.Size = new Size(184, 42);
			this.btn_LoadCsv.TabIndex = 16;
			this.btn_LoadCsv.Text = "Load CSV";
			this.btn_LoadCsv.UseVisualStyleBackColor = true;
			this.btn_LoadCsv.Click += new EventHandler(this.btn_LoadCsv_Click);
			this.tableLayoutPanel1.SetColumnSpan(this.btn_GenPattern, 3);
			this.btn_GenPattern.Dock = DockStyle.Fill;
			this.btn_GenPattern.Font = new Font("新細明體", 12f);
			this.btn_GenPattern.Location = new Point(3, 423);
			this.btn_GenPattern.Name = "btn_GenPattern";
			this.btn_GenPattern.Size = new Size(184, 41);
			this.btn_GenPattern.TabIndex = 17;
			this.btn_GenPattern.Text = "Gen Pattern";
			this.btn_GenPattern.UseVisualStyleBackColor = true;
			this.btn_GenPattern.Click += new EventHandler(this.btn_GenPattern_Click);
			this.tableLayoutPanel1.SetColumnSpan(this.btn_AddDot, 3);
			this.btn_AddDot.Font = new Font("新細明體", 12f);
			this.btn_AddDot.Location = new Point(3, 375);
			this.btn_AddDot.Name = "btn_AddDot";
			this.btn_AddDot.Size = new Size(184, 34);
			this.btn_AddDot.TabIndex = 13;
			this.btn_AddDot.Text = "Add Dot";
			this.btn_AddDot.UseVisualStyleBackColor = true;
			this.btn_AddDot.Click += new EventHandler(this.btn_AddDot_Click);
			this.tableLayoutPanel1.SetColumnSpan(this.btn_AddLine, 3);
			this.btn_AddLine.Font = new Font("新細明體", 12f);
			this.btn_AddLine.Location = new Point(3, 335);
			this.btn_AddLine.Name = "btn_AddLine";
			this.btn_AddLine.Size = new Size(184, 34);
			this.btn_AddLine.TabIndex = 12;
			this.btn_AddLine.Text = "Add Line";
			this.btn_AddLine.UseVisualStyleBackColor = true;
			this.btn_AddLine.Click += new EventHandler(this.btn_AddLine_Click);
			this.radio_Dot.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.radio_Dot, 2);
			this.radio_Dot.Location = new Point(3, 232);
			this.radio_Dot.Name = "radio_Dot";
			this.radio_Dot.Size = new Size(49, 20);
			this.radio_Dot.TabIndex = 19;
			this.radio_Dot.TabStop = true;
			this.radio_Dot.Text = "Dot";
			this.radio_Dot.UseVisualStyleBackColor = true;
			this.radio_Dot.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
			this.radio_Line.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.radio_Line, 2);
			this.radio_Line.Location = new Point(3, 206);
			this.radio_Line.Name = "radio_Line";
			this.radio_Line.Size = new Size(54, 20);
			this.radio_Line.TabIndex = 18;
			this.radio_Line.TabStop = true;
			this.radio_Line.Text = "Line";
			this.radio_Line.UseVisualStyleBackColor = true;
			this.radio_Line.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
			this.label3.AutoSize = true;
			this.label3.Dock = DockStyle.Fill;
			this.label3.Font = new Font("新細明體", 10f);
			this.label3.Location = new Point(3, 152);
			this.label3.Name = "label3";
			this.label3.Size = new Size(73, 27);
			this.label3.TabIndex = 20;
			this.label3.Text = "Width(mm)";
			this.label3.TextAlign = ContentAlignment.MiddleCenter;
			this.label4.AutoSize = true;
			this.label4.Dock = DockStyle.Fill;
			this.label4.Font = new Font("新細明體", 10f);
			this.label4.Location = new Point(3, 179);
			this.label4.Name = "label4";
			this.label4.Size = new Size(73, 24);
			this.label4.TabIndex = 21;
			this.label4.Text = "Height(mm)";
			this.label4.TextAlign = ContentAlignment.MiddleCenter;
			this.lb_Width.AutoSize = true;
			this.lb_Width.Dock = DockStyle.Fill;
			this.lb_Width.Font = new Font("新細明體", 10f);
			this.lb_Width.Location = new Point(82, 152);
			this.lb_Width.Name = "lb_Width";
			this.lb_Width.Size = new Size(61, 27);
			this.lb_Width.TabIndex = 22;
			this.lb_Width.TextAlign = ContentAlignment.MiddleCenter;
			this.lb_Height.AutoSize = true;
			this.lb_Height.Dock = DockStyle.Fill;
			this.lb_Height.Font = new Font("新細明體", 10f);
			this.lb_Height.Location = new Point(82, 179);
			this.lb_Height.Name = "lb_Height";
			this.lb_Height.Size = new Size(61, 24);
			this.lb_Height.TabIndex = 23;
			this.lb_Height.TextAlign = ContentAlignment.MiddleCenter;
			this.splitContainer2.Dock = DockStyle.Fill;
			this.splitContainer2.FixedPanel = FixedPanel.Panel1;
			this.splitContainer2.Location = new Point(0, 0);
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Orientation = Orientation.Horizontal;
			this.splitContainer2.Panel1.Controls.Add(this.panelDraw);
			this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
			this.splitContainer2.Size = new Size(733, 576);
			this.splitContainer2.SplitterDistance = 434;
			this.splitContainer2.TabIndex = 0;
			this.panelDraw.BackColor = Color.Silver;
			this.panelDraw.Dock = DockStyle.Fill;
			this.panelDraw.Location = new Point(0, 0);
			this.panelDraw.Name = "panelDraw";
			this.panelDraw.Size = new Size(733, 434);
			this.panelDraw.TabIndex = 0;
			this.panelDraw.Paint += new PaintEventHandler(this.panelDraw_Paint);
			this.splitContainer3.Dock = DockStyle.Fill;
			this.splitContainer3.FixedPanel = FixedPanel.Panel1;
			this.splitContainer3.Location = new Point(0, 0);
			this.splitContainer3.Name = "splitContainer3";
			this.splitContainer3.Panel1.Controls.Add(this.tableLayoutPanel11);
			this.splitContainer3.Panel2.Controls.Add(this.listView_Pattern);
			this.splitContainer3.Size = new Size(733, 138);
			this.splitContainer3.SplitterDistance = 353;
			this.splitContainer3.TabIndex = 2;
			this.tableLayoutPanel11.AutoSize = true;
			this.tableLayoutPanel11.ColumnCount = 6;
			this.tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel11.Controls.Add(this.label7, 5, 1);
			this.tableLayoutPanel11.Controls.Add(this.label8, 2, 4);
			this.tableLayoutPanel11.Controls.Add(this.label9, 2, 2);
			this.tableLayoutPanel11.Controls.Add(this.label10, 2, 1);
			this.tableLayoutPanel11.Controls.Add(this.txt_LeftTop_X, 1, 1);
			this.tableLayoutPanel11.Controls.Add(this.label23, 0, 5);
			this.tableLayoutPanel11.Controls.Add(this.label18, 0, 0);
			this.tableLayoutPanel11.Controls.Add(this.label19, 0, 1);
			this.tableLayoutPanel11.Controls.Add(this.label20, 0, 2);
			this.tableLayoutPanel11.Controls.Add(this.label21, 0, 3);
			this.tableLayoutPanel11.Controls.Add(this.label22, 0, 4);
			this.tableLayoutPanel11.Controls.Add(this.label24, 3, 0);
			this.tableLayoutPanel11.Controls.Add(this.label25, 3, 3);
			this.tableLayoutPanel11.Controls.Add(this.label26, 3, 1);
			this.tableLayoutPanel11.Controls.Add(this.label27, 3, 2);
			this.tableLayoutPanel11.Controls.Add(this.label28, 3, 4);
			this.tableLayoutPanel11.Controls.Add(this.label29, 3, 5);
			this.tableLayoutPanel11.Controls.Add(this.txt_LeftTop_Y, 1, 2);
			this.tableLayoutPanel11.Controls.Add(this.txt_LeftButtom_X, 1, 4);
			this.tableLayoutPanel11.Controls.Add(this.txt_LeftButtom_Y, 1, 5);
			this.tableLayoutPanel11.Controls.Add(this.txt_RightTop_X, 4, 1);
			this.tableLayoutPanel11.Controls.Add(this.txt_RightTop_Y, 4, 2);
			this.tableLayoutPanel11.Controls.Add(this.txt_RightButtom_X, 4, 4);
			this.tableLayoutPanel11.Controls.Add(this.txt_RightButtom_Y, 4, 5);
			this.tableLayoutPanel11.Controls.Add(this.label11, 2, 5);
			this.tableLayoutPanel11.Controls.Add(this.label12, 5, 2);
			this.tableLayoutPanel11.Controls.Add(this.label13, 5, 4);
			this.tableLayoutPanel11.Controls.Add(this.label14, 5, 5);
			this.tableLayoutPanel11.Dock = DockStyle.Fill;
			this.tableLayoutPanel11.Location = new Point(0, 0);
			this.tableLayoutPanel11.Name = "tableLayoutPanel11";
			this.tableLayoutPanel11.RowCount = 7;
			this.tableLayoutPanel11.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel11.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel11.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel11.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel11.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel11.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel11.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel11.Size = new Size(353, 138);
			this.tableLayoutPanel11.TabIndex = 1;
			this.label7.AutoSize = true;
			this.label7.Location = new Point(324, 12);
			this.label7.Name = "label7";
			this.label7.Size = new Size(23, 12);
			this.label7.TabIndex = 35;
			this.label7.Text = "mm";
			this.label7.TextAlign = ContentAlignment.MiddleCenter;
			this.label8.AutoSize = true;
			this.label8.Location = new Point(149, 80);
			this.label8.Name = "label8";
			this.label8.Size = new Size(23, 12);
			this.label8.TabIndex = 33;
			this.label8.Text = "mm";
			this.label8.TextAlign = ContentAlignment.MiddleCenter;
			this.label9.AutoSize = true;
			this.label9.Location = new Point(149, 40);
			this.label9.Name = "label9";
			this.label9.Size = new Size(23, 12);
			this.label9.TabIndex = 33;
			this.label9.Text = "mm";
			this.label9.TextAlign = ContentAlignment.MiddleCenter;
			this.label10.AutoSize = true;
			this.label10.Location = new Point(149, 12);
			this.label10.Name = "label10";
			this.label10.Size = new Size(23, 12);
			this.label10.TabIndex = 32;
			this.label10.Text = "mm";
			this.label10.TextAlign = ContentAlignment.MiddleCenter;
			this.txt_LeftTop_X.Dock = DockStyle.Fill;
			this.txt_LeftTop_X.Enabled = false;
			this.txt_LeftTop_X.Location = new Point(41, 15);
			this.txt_LeftTop_X.Name = "txt_LeftTop_X";
			this.txt_LeftTop_X.Size = new Size(102, 22);
			this.txt_LeftTop_X.TabIndex = 11;
			this.txt_LeftTop_X.Text = "279.8";
			this.label23.AutoSize = true;
			this.label23.Dock = DockStyle.Fill;
			this.label23.Location = new Point(3, 108);
			this.label23.Name = "label23";
			this.label23.Size = new Size(32, 28);
			this.label23.TabIndex = 8;
			this.label23.Text = "Y:";
			this.label23.TextAlign = ContentAlignment.MiddleCenter;
			this.label18.AutoSize = true;
			this.label18.Dock = DockStyle.Fill;
			this.label18.Location = new Point(3, 0);
			this.label18.Name = "label18";
			this.label18.Size = new Size(32, 12);
			this.label18.TabIndex = 3;
			this.label18.Text = "左上:";
			this.label18.TextAlign = ContentAlignment.MiddleCenter;
			this.label19.AutoSize = true;
			this.label19.Dock = DockStyle.Fill;
			this.label19.Location = new Point(3, 12);
			this.label19.Name = "label19";
			this.label19.Size = new Size(32, 28);
			this.label19.TabIndex = 4;
			this.label19.Text = "X:";
			this.label19.TextAlign = ContentAlignment.MiddleCenter;
			this.label20.AutoSize = true;
			this.label20.Dock = DockStyle.Fill;
			this.label20.Location = new Point(3, 40);
			this.label20.Name = "label20";
			this.label20.Size = new Size(32, 28);
			this.label20.TabIndex = 5;
			this.label20.Text = "Y:";
			this.label20.TextAlign = ContentAlignment.MiddleCenter;
			this.label21.AutoSize = true;
			this.label21.Dock = DockStyle.Fill;
			this.label21.Location = new Point(3, 68);
			this.label21.Name = "label21";
			this.label21.Size = new Size(32, 12);
			this.label21.TabIndex = 6;
			this.label21.Text = "左下:";
			this.label21.TextAlign = ContentAlignment.MiddleCenter;
			this.label22.AutoSize = true;
			this.label22.Dock = DockStyle.Fill;
			this.label22.Location = new Point(3, 80);
			this.label22.Name = "label22";
			this.label22.Size = new Size(32, 28);
			this.label22.TabIndex = 7;
			this.label22.Text = "X:";
			this.label22.TextAlign = ContentAlignment.MiddleCenter;
			this.label24.AutoSize = true;
			this.label24.Dock = DockStyle.Fill;
			this.label24.Location = new Point(178, 0);
			this.label24.Name = "label24";
			this.label24.Size = new Size(32, 12);
			this.label24.TabIndex = 9;
			this.label24.Text = "右上:";
			this.label24.TextAlign = ContentAlignment.MiddleCenter;
			this.label25.AutoSize = true;
			this.label25.Dock = DockStyle.Fill;
			this.label25.Location = new Point(178, 68);
			this.label25.Name = "label25";
			this.label25.Size = new Size(32, 12);
			this.label25.TabIndex = 10;
			this.label25.Text = "右下:";
			this.label25.TextAlign = ContentAlignment.MiddleCenter;
			this.label26.AutoSize = true;
			this.label26.Dock = DockStyle.Fill;
			this.label26.Location = new Point(178, 12);
			this.label26.Name = "label26";
			this.label26.Size = new Size(32, 28);
			this.label26.TabIndex = 11;
			this.label26.Text = "X:";
			this.label26.TextAlign = ContentAlignment.MiddleCenter;
			this.label27.AutoSize = true;
			this.label27.Dock = DockStyle.Fill;
			this.label27.Location = new Point(178, 40);
			this.label27.Name = "label27";
			this.label27.Size = new Size(32, 28);
			this.label27.TabIndex = 12;
			this.label27.Text = "Y:";
			this.label27.TextAlign = ContentAlignment.MiddleCenter;
			this.label28.AutoSize = true;
			this.label28.Dock = DockStyle.Fill;
			this.label28.Location = new Point(178, 80);
			this.label28.Name = "label28";
			this.label28.Size = new Size(32, 28);
			this.label28.TabIndex = 13;
			this.label28.Text = "X:";
			this.label28.TextAlign = ContentAlignment.MiddleCenter;
			this.label29.AutoSize = true;
			this.label29.Dock = DockStyle.Fill;
			this.label29.Location = new Point(178, 108);
			this.label29.Name = "label29";
			this.label29.Size = new Size(32, 28);
			this.label29.TabIndex = 14;
			this.label29.Text = "Y:";
			this.label29.TextAlign = ContentAlignment.MiddleCenter;
			this.txt_LeftTop_Y.Dock = DockStyle.Fill;
			this.txt_LeftTop_Y.Enabled = false;
			this.txt_LeftTop_Y.Location = new Point(41, 43);
			this.txt_LeftTop_Y.Name = "txt_LeftTop_Y";
			this.txt_LeftTop_Y.Size = new Size(102, 22);
			this.txt_LeftTop_Y.TabIndex = 15;
			this.txt_LeftTop_Y.Text = "284.7";
			this.txt_LeftButtom_X.Dock = DockStyle.Fill;
			this.txt_LeftButtom_X.Enabled = false;
			this.txt_LeftButtom_X.Location = new Point(41, 83);
			this.txt_LeftButtom_X.Name = "txt_LeftButtom_X";
			this.txt_LeftButtom_X.Size = new Size(102, 22);
			this.txt_LeftButtom_X.TabIndex = 16;
			this.txt_LeftButtom_X.Text = "279.8";
			this.txt_LeftButtom_Y.Dock = DockStyle.Fill;
			this.txt_LeftButtom_Y.Enabled = false;
			this.txt_LeftButtom_Y.Location = new Point(41, 111);
			this.txt_LeftButtom_Y.Name = "txt_LeftButtom_Y";
			this.txt_LeftButtom_Y.Size = new Size(102, 22);
			this.txt_LeftButtom_Y.TabIndex = 17;
			this.txt_LeftButtom_Y.Text = "592.7";
			this.txt_RightTop_X.Enabled = false;
			this.txt_RightTop_X.Location = new Point(216, 15);
			this.txt_RightTop_X.Name = "txt_RightTop_X";
			this.txt_RightTop_X.Size = new Size(102, 22);
			this.txt_RightTop_X.TabIndex = 18;
			this.txt_RightTop_X.Text = "486.8";
			this.txt_RightTop_Y.Enabled = false;
			this.txt_RightTop_Y.Location = new Point(216, 43);
			this.txt_RightTop_Y.Name = "txt_RightTop_Y";
			this.txt_RightTop_Y.Size = new Size(102, 22);
			this.txt_RightTop_Y.TabIndex = 19;
			this.txt_RightTop_Y.Text = "284.7";
			this.txt_RightButtom_X.Enabled = false;
			this.txt_RightButtom_X.Location = new Point(216, 83);
			this.txt_RightButtom_X.Name = "txt_RightButtom_X";
			this.txt_RightButtom_X.Size = new Size(102, 22);
			this.txt_RightButtom_X.TabIndex = 20;
			this.txt_RightButtom_X.Text = "486.8";
			this.txt_RightButtom_Y.Enabled = false;
			this.txt_RightButtom_Y.Location = new Point(216, 111);
			this.txt_RightButtom_Y.Name = "txt_RightButtom_Y";
			this.txt_RightButtom_Y.Size = new Size(102, 22);
			this.txt_RightButtom_Y.TabIndex = 21;
			this.txt_RightButtom_Y.Text = "592.7";
			this.label11.AutoSize = true;
			this.label11.Location = new Point(149, 108);
			this.label11.Name = "label11";
			this.label11.Size = new Size(23, 12);
			this.label11.TabIndex = 34;
			this.label11.Text = "mm";
			this.label11.TextAlign = ContentAlignment.MiddleCenter;
			this.label12.AutoSize = true;
			this.label12.Location = new Point(324, 40);
			this.label12.Name = "label12";
			this.label12.Size = new Size(23, 12);
			this.label12.TabIndex = 36;
			this.label12.Text = "mm";
			this.label12.TextAlign = ContentAlignment.MiddleCenter;
			this.label13.AutoSize = true;
			this.label13.Location = new Point(324, 80);
			this.label13.Name = "label13";
			this.label13.Size = new Size(23, 12);
			this.label13.TabIndex = 37;
			this.label13.Text = "mm";
			this.label13.TextAlign = ContentAlignment.MiddleCenter;
			this.label14.AutoSize = true;
			this.label14.Location = new Point(324, 108);
			this.label14.Name = "label14";
			this.label14.Size = new Size(23, 12);
			this.label14.TabIndex = 38;
			this.label14.Text = "mm";
			this.label14.TextAlign = ContentAlignment.MiddleCenter;
			this.listView_Pattern.BorderStyle = BorderStyle.FixedSingle;
			this.listView_Pattern.Columns.AddRange(new ColumnHeader[]
			{
				this.columnHeader1,
				this.columnHeader2,
				this.columnHeader3,
				this.columnHeader4,
				this.columnHeader5
			});
			this.listView_Pattern.Dock = DockStyle.Fill;
			this.listView_Pattern.FullRowSelect = true;
			this.listView_Pattern.GridLines = true;
			this.listView_Pattern.Location = new Point(0, 0);
			this.listView_Pattern.Margin = new Padding(1);
			this.listView_Pattern.Name = "listView_Pattern";
			this.listView_Pattern.Size = new Size(376, 138);
			this.listView_Pattern.TabIndex = 39;
			this.listView_Pattern.UseCompatibleStateImageBehavior = false;
			this.listView_Pattern.View = View.Details;
			this.listView_Pattern.KeyDown += new KeyEventHandler(this.listView_Pattern_KeyDown);
			this.columnHeader1.Text = "ID";
			this.columnHeader1.Width = 35;
			this.columnHeader2.Text = "StartX";
			this.columnHeader2.Width = 85;
			this.columnHeader3.Text = "StartY";
			this.columnHeader3.Width = 85;
			this.columnHeader4.Text = "EndX";
			this.columnHeader4.Width = 85;
			this.columnHeader5.Text = "EndY";
			this.columnHeader5.Width = 85;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.FromArgb(253, 249, 241);
			base.ClientSize = new Size(927, 576);
			base.Controls.Add(this.splitContainer1);
			base.FormBorderStyle = FormBorderStyle.Fixed3D;
			base.MaximizeBox = false;
			base.Name = "GenSpecialPattern";
			this.Text = "GenSpecialPattern";
			base.Load += new EventHandler(this.GenSpecialPattern_Load);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((ISupportInitialize)this.splitContainer1).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((ISupportInitialize)this.numOffsetY).EndInit();
			((ISupportInitialize)this.numOffsetX).EndInit();
			((ISupportInitialize)this.num_StartX).EndInit();
			((ISupportInitialize)this.num_EndX).EndInit();
			((ISupportInitialize)this.num_StartY).EndInit();
			((ISupportInitialize)this.num_EndY).EndInit();
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			((ISupportInitialize)this.splitContainer2).EndInit();
			this.splitContainer2.ResumeLayout(false);
			this.splitContainer3.Panel1.ResumeLayout(false);
			this.splitContainer3.Panel1.PerformLayout();
			this.splitContainer3.Panel2.ResumeLayout(false);
			((ISupportInitialize)this.splitContainer3).EndInit();
			this.splitContainer3.ResumeLayout(false);
			this.tableLayoutPanel11.ResumeLayout(false);
			this.tableLayoutPanel11.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
