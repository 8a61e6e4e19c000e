/*
 * A touchscreen-style numeric entry control. Its digit, sign, decimal point, CE, Enter and Cancel
 * buttons all go through one click handler, which reads each button's Tag as a number and edits a
 * pending text value that is mirrored into a read-only display box. The ten digit buttons keep
 * fixed grid cells, and PreparePad rewrites their Text and Tag from one of three maps, so the same
 * cell can produce different digits. Enter parses the pending text into the integer or the double
 * field, chosen by UseFloat, and raises OnFinish with OK; Cancel raises it with Cancel and parses
 * nothing. BuildPadSet must run before PreparePad, as the constructor does.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Torvomex.Library
{
	/// <summary>
	/// Touchscreen pad for entering data
	/// </summary>
	public class NumberPad : UserControl
	{
		public delegate void OnEnterBtnFn(DialogResult result);
		public enum PadLayout { Calculator, Telephone, Welsh };

		#region Data members

		/// <summary>
		/// Pending text built by the buttons. It becomes a number only when Enter is pressed; until
		/// then the numeric fields keep their previous values.
		/// </summary>
		private string			_sValue = "";
		const char				_minus	= '-';

		private Button[]		_padSet;
		/// <summary>
		/// Each map is indexed by _padSet slot and gives that cell's digit. In Calculator the top
		/// row reads 7 8 9. In Telephone, slot 7 (top-left cell) gets "1", so the top row reads 1 2
		/// 3. In Welsh, the bottom row reads 1 4 7 and the left column reads 1 2 3 upward.
		/// </summary>
		private string[]		_mapCalculator 	= new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
		private string[]		_mapTelephone 	= new string[] { "0", "7", "8", "9", "4", "5", "6", "1", "2", "3" };
		private string[]		_mapWelsh 		= new string[] { "0", "1", "4", "7", "2", "5", "8", "3", "6", "9" };

		private System.Globalization.NumberFormatInfo	_nfi;
		private char		_dpc;
		/// <summary>
		/// Integer and double results are stored separately, and Enter updates only the one
		/// selected by _useFloat.
		/// </summary>
		private int			_nValueI;
		private double		_nValueF;
		private bool		_useFloat;
    
		private OnEnterBtnFn	_onFinish;
		private PadLayout		_layout;
 
		#endregion

		#region Designer members

		private IContainer		components;
		private TableLayoutPanel	padLayout;
		private Button			btnEnter;
		private Button			btn0;
		private Button			btn3;
		private Button			btn2;
		private Button			btn1;
		private Button			btn6;
		private Button			btn5;
		private Button			btn4;
		private Button			btn9;
		private Button			btn8;
		private Button			btn7;
		private TextBox			dspValue;
		private Button			btnCE;
		private Button			btnCancel;
		private Button			btnDP;
		private Button			btnMinus;

		#endregion

		public NumberPad()
		{
			InitializeComponent();
			dspValue.Text = _nValueI.ToString();
			// Derive decimal point char from current culture
			_nfi = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat;
			// Only the first character of the culture's separator is used, both for the DP button
			// label and for locating the separator in _sValue.
			_dpc = _nfi.NumberDecimalSeparator.ToCharArray()[0];
			// prepare button functionality
			BuildPadSet();
			PreparePad();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.padLayout = new TableLayoutPanel();
			this.btn0 = new Button();
			this.btn3 = new Button();
			this.btn2 = new Button();
			this.btn1 = new Button();
			this.btn6 = new Button();
			this.btn5 = new Button();
			this.btn4 = new Button();
			this.btn9 = new Button();
			this.btn8 = new Button();
			this.btn7 = new Button();
			this.dspValue = new TextBox();
			this.btnCancel = new Button();
			this.btnCE = new Button();
			this.btnEnter = new Button();
			this.btnDP = new Button();
			this.btnMinus = new Button();
			this.padLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// padLayout
			// 
			this.padLayout.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.padLayout.ColumnCount = 3;
			this.padLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
			this.padLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334F));
			this.padLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334F));
			this.padLayout.Controls.Add(this.btn0, 1, 4);
			this.padLayout.Controls.Add(this.btn3, 2, 3);
			this.padLayout.Controls.Add(this.btn2, 1, 3);
			this.padLayout.Controls.Add(this.btn1, 0, 3);
			this.padLayout.Controls.Add(this.btn6, 2, 2);
			this.padLayout.Controls.Add(this.btn5, 1, 2);
			this.padLayout.Controls.Add(this.btn4, 0, 2);
			this.padLayout.Controls.Add(this.btn9, 2, 1);
			this.padLayout.Controls.Add(this.btn8, 1, 1);
			this.padLayout.Controls.Add(this.btn7, 0, 1);
			this.padLayout.Controls.Add(this.dspValue, 0, 0);
			this.padLayout.Controls.Add(this.btnCancel, 0, 5);
			this.padLayout.Controls.Add(this.btnCE, 1, 5);
			this.padLayout.Controls.Add(this.btnEnter, 2, 5);
			this.padLayout.Controls.Add(this.btnDP, 2, 4);
			this.padLayout.Controls.Add(this.btnMinus, 0, 4);
			this.padLayout.Location = new Point(3, 3);
			this.padLayout.Name = "padLayout";
			this.padLayout.Padding = new Padding(3);
			this.padLayout.RowCount = 6;
			this.padLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 11.92176F));
			this.padLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 17.17029F));
			this.padLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 17.17029F));
			this.padLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 17.17029F));
			this.padLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 17.17029F));
			this.padLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 19.39708F));
			this.padLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.padLayout.Size = new Size(231, 285);
			this.padLayout.TabIndex = 0;
			// 
			// btn0
			// 
			this.btn0.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.btn0.BackColor = SystemColors.Control;
			this.btn0.Font = new Font("Arial", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btn0.Location = new Point(80, 180);
			this.btn0.Name = "btn0";
			this.btn0.Size = new Size(69, 41);
			this.btn0.TabIndex = 11;
			this.btn0.Tag = "0";
			this.btn0.Text = "0";
			this.btn0.UseVisualStyleBackColor = false;
			this.btn0.Click += new EventHandler(this.btn_Click);
			// 
			// btn3
			// 
			this.btn3.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.btn3.BackColor = SystemColors.Control;
			this.btn3.Font = new Font("Arial", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btn3.Location = new Point(155, 133);
			this.btn3.Name = "btn3";
			this.btn3.Size = new Size(70, 41);
			this.btn3.TabIndex = 9;
			this.btn3.Tag = "3";
			this.btn3.Text = "3";
			this.btn3.UseVisualStyleBackColor = false;
			this.btn3.Click += new EventHandler(this.btn_Click);
			// 
			// btn2
			// 
			this.btn2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.btn2.BackColor = SystemColors.Control;
			this.btn2.Font = new Font("Arial", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btn2.Location = new Point(80, 133);
			this.btn2.Name = "btn2";
			this.btn2.Size = new Size(69, 41);
			this.btn2.TabIndex = 8;
			this.btn2.Tag = "2";
			this.btn2.Text = "2";
			this.btn2.UseVisualStyleBackColor = false;
			this.btn2.Click += new EventHandler(this.btn_Click);
			// 
			// btn1
			// 
			this.btn1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.btn1.BackColor = SystemColors.Control;
			this.btn1.Font = new Font("Arial", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btn1.Location = new Point(6, 133);
			this.btn1.Name = "btn1";
			this.btn1.Size = new Size(68, 41);
			this.btn1.TabIndex = 7;
			this.btn1.Tag = "1";
			this.btn1.Text = "1";
			this.btn1.UseVisualStyleBackColor = false;
			this.btn1.Click += new EventHandler(this.btn_Click);
			// 
			// btn6
			// 
			this.btn6.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.btn6.BackColor = SystemColors.Control;
			this.btn6.Font = new Font("Arial", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btn6.Location = new Point(155, 86);
			this.btn6.Name = "btn6";
			this.btn6.Size = new Size(70, 41);
			this.btn6.TabIndex = 6;
			this.btn6.Tag = "6";
			this.btn6.Text = "6";
			this.btn6.UseVisualStyleBackColor = false;
			this.btn6.Click += new EventHandler(this.btn_Click);
			// 
			// btn5
			// 
			this.btn5.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.btn5.BackColor = SystemColors.Control;
			this.btn5.Font = new Font("Arial", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btn5.Location = new Point(80, 86);
			this.btn5.Name = "btn5";
			this.btn5.Size = new Size(69, 41);
			this.btn5.TabIndex = 5;
			this.btn5.Tag = "5";
			this.btn5.Text = "5";
			this.btn5.UseVisualStyleBackColor = false;
			this.btn5.Click += new EventHandler(this.btn_Click);
			// 
			// btn4
			// 
			this.btn4.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.btn4.BackColor = SystemColors.Control;
			this.btn4.Font = new Font("Arial", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btn4.Location = new Point(6, 86);
			this.btn4.Name = "btn4";
			this.btn4.Size = new Size(68, 41);
			this.btn4.TabIndex = 4;
			this.btn4.Tag = "4";
			this.btn4.Text = "4";
			this.btn4.UseVisualStyleBackColor = false;
			this.btn4.Click += new EventHandler(this.btn_Click);
			// 
			// btn9
			// 
			this.btn9.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.btn9.BackColor = SystemColors.Control;
			this.btn9.Font = new Font("Arial", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btn9.Location = new Point(155, 39);
			this.btn9.Name = "btn9";
			this.btn9.Size = new Size(70, 41);
			this.btn9.TabIndex = 3;
			this.btn9.Tag = "9";
			this.btn9.Text = "9";
			this.btn9.UseVisualStyleBackColor = false;
			this.btn9.Click += new EventHandler(this.btn_Click);
			// 
			// btn8
			// 
			this.btn8.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.btn8.BackColor = SystemColors.Control;
			this.btn8.Font = new Font("Arial", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btn8.Location = new Point(80, 39);
			this.btn8.Name = "btn8";
			this.btn8.Size = new Size(69, 41);
			this.btn8.TabIndex = 2;
			this.btn8.Tag = "8";
			this.btn8.Text = "8";
			this.btn8.UseVisualStyleBackColor = false;
			this.btn8.Click += new EventHandler(this.btn_Click);
			// 
			// btn7
			// 
			this.btn7.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.btn7.BackColor = SystemColors.Control;
			this.btn7.Font = new Font("Arial", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btn7.Location = new Point(6, 39);
			this.btn7.Name = "btn7";
			this.btn7.Size = new Size(68, 41);
			this.btn7.TabIndex = 0;
			this.btn7.Tag = "7";
			this.btn7.Text = "7";
			this.btn7.UseVisualStyleBackColor = false;
			this.btn7.Click += new EventHandler(this.btn_Click);
			// 
			// dspValue
			// 
			this.dspValue.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.dspValue.BackColor = SystemColors.Info;
			this.padLayout.SetColumnSpan(this.dspValue, 3);
			this.dspValue.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.dspValue.Location = new Point(6, 3);
			this.dspValue.Margin = new Padding(3, 0, 3, 3);
			this.dspValue.Name = "dspValue";
			this.dspValue.ReadOnly = true;
			this.dspValue.Size = new Size(219, 29);
			this.dspValue.TabIndex = 1;
			this.dspValue.TextAlign = HorizontalAlignment.Right;
			this.dspValue.MouseMove += new MouseEventHandler(this.dspValue_MouseMove);
			this.dspValue.KeyPress += new KeyPressEventHandler(this.dspValue_KeyPress);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.btnCancel.BackColor = SystemColors.Control;
			this.btnCancel.Font = new Font("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btnCancel.Location = new Point(6, 227);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(68, 52);
			this.btnCancel.TabIndex = 15;
			this.btnCancel.Tag = "10";
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Click += new EventHandler(this.btn_Click);
			// 
			// btnCE
			// 
			this.btnCE.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.btnCE.BackColor = SystemColors.Control;
			this.btnCE.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btnCE.Location = new Point(80, 227);
			this.btnCE.Name = "btnCE";
			this.btnCE.Size = new Size(69, 52);
			this.btnCE.TabIndex = 14;
			this.btnCE.Tag = "11";
			this.btnCE.Text = "CE";
			this.btnCE.UseVisualStyleBackColor = false;
			this.btnCE.Click += new EventHandler(this.btn_Click);
			// 
			// btnEnter
			// 
			this.btnEnter.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.btnEnter.BackColor = SystemColors.Control;
			this.btnEnter.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btnEnter.Location = new Point(155, 227);
			this.btnEnter.Name = "btnEnter";
			this.btnEnter.Size = new Size(70, 52);
			this.btnEnter.TabIndex = 12;
			this.btnEnter.Tag = "12";
			this.btnEnter.Text = "Enter";
			this.btnEnter.UseVisualStyleBackColor = false;
			this.btnEnter.Click += new EventHandler(this.btn_Click);
			// 
			// btnDP
			// 
			this.btnDP.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.btnDP.BackColor = SystemColors.Control;
			this.btnDP.Font = new Font("Arial", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btnDP.Location = new Point(155, 180);
			this.btnDP.Name = "btnDP";
			this.btnDP.Size = new Size(70, 41);
			this.btnDP.TabIndex = 16;
			this.btnDP.Tag = "13";
			this.btnDP.Text = ".";
			this.btnDP.UseVisualStyleBackColor = false;
			this.btnDP.Visible = false;
			this.btnDP.Click += new EventHandler(this.btn_Click);
			// 
			// btnMinus
			// 
			this.btnMinus.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.btnMinus.BackColor = SystemColors.Control;
			this.btnMinus.Font = new Font("Arial", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btnMinus.Location = new Point(6, 180);
			this.btnMinus.Name = "btnMinus";
			this.btnMinus.Size = new Size(68, 41);
			this.btnMinus.TabIndex = 17;
			this.btnMinus.Tag = "14";
			this.btnMinus.Text = "-";
			this.btnMinus.UseVisualStyleBackColor = false;
			this.btnMinus.Click += new EventHandler(this.btn_Click);
			// 
			// NumberPad
			// 
			this.AutoScaleDimensions = new SizeF(6F, 14F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Silver;
			this.Controls.Add(this.padLayout);
			this.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.Name = "NumberPad";
			this.Size = new Size(237, 288);
			this.padLayout.ResumeLayout(false);
			this.padLayout.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		#region Interface declarations

		/// <summary>
		/// Update this control with a(n) open-ended integer value
		/// setting the text to align the number to the right - call from owner
		/// </summary>
		public int NumberInt
		{
			get { return _nValueI; }
			set
			{
				// The pending text is replaced with the integer text regardless of UseFloat.
				_nValueI = value;
				_sValue = _nValueI.ToString();
				ShowValue();
			}
		}

		/// <summary>
		/// Update this control with a(n) double-length floating point number
		/// setting the text to align the number to the right - call from owner
		/// </summary>
		public double NumberFloat
		{
			get { return _nValueF; }
			set
			{
				_nValueF = value;
				_sValue = _nValueF.ToString();
				ShowValue();
			}
		}

		/// <summary>
		/// To handle double floating point value input, this property must be set 
		/// to true to copy in the floating point value
		/// </summary>
		public bool UseFloat
		{
			get { return _useFloat; }
			set
			{
				_useFloat = value;
				PreparePad();
				_sValue = value ? _nValueF.ToString() : _nValueI.ToString();
				ShowValue();
			}
		}

		/// <summary>
		/// Gets or sets the key layout of the pad.
		/// </summary>
		public PadLayout NumPadLayout
		{
			get { return _layout; }
			set
			{
				_layout = value;
				// PreparePad also resets _sValue from the stored number, so any digits not yet
				// entered are discarded.
				PreparePad();
			}
		}

		#endregion
		
		/// <summary>
		/// Event raised when Enter or Cancel button clicked
		/// </summary>
		public event OnEnterBtnFn OnFinish
		{
			// Adding and removing handlers lock this instance; raising the event in btn_Click
			// takes no lock.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add		{ _onFinish += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove	{ _onFinish -= value; }
		}

		#region Button press handler

		/// <summary>
		/// Handles the Click event of the btn control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The EventArgs instance containing the event data.</param>
		private void btn_Click(object sender, EventArgs e)
		{
			Button	b = (Button)sender;
			int		n = 0;

			// Digit buttons carry their current digit (0–9, set by PreparePad), while the function
			// buttons carry 10–14 from the designer. A Tag that is not an integer is ignored and
			// the display is not refreshed.
			if (int.TryParse((string)b.Tag, out n))
			{
				switch (n)
				{
					// 0 - 9 buttons
					case 0: case 1: case 2: case 3: case 4: case 5: case 6: case 7: case 8: case 9:
						// A leading zero is dropped unless it is followed by the separator. For
						// example, "0" plus 5 gives "5", "-0" plus 5 gives "-5", and "0.5" is
						// kept.
						if (CanAddDigit())
						{
							if (_sValue.StartsWith(_minus.ToString() + "0"))
							{
								if (!_sValue.StartsWith(_minus.ToString() + "0" + _dpc.ToString()))
									_sValue = _minus.ToString();
							}
							if (_sValue.StartsWith("0"))
							{
								if (!_sValue.StartsWith("0" + _dpc.ToString()))
									_sValue = "";
							}
							_sValue += n.ToString();
						}
						break;
					
					// Cancel button
					case 10:
						if (_onFinish != null)
							_onFinish(DialogResult.Cancel);
						break;

					// CE button
					case 11:
						// CE resets the text to "0" rather than to empty, so the leading-zero rule
						// replaces it with the next digit.
						_sValue = "0";
						break;

					// Enter button
					case 12:
						// If parsing fails, for example on a lone "-", TryParse stores 0 in the
						// field. Parsing uses the current culture, which matches _dpc.
						if (_useFloat)
							double.TryParse(_sValue, out _nValueF);
						else
							int.TryParse(_sValue, out _nValueI);
						if (_onFinish != null)
							_onFinish(DialogResult.OK);
						break;

					// Decimal point button in floating point mode
					case 13:
						// A second separator is refused. In integer mode this button is also
						// hidden.
						if (_useFloat && (-1 == _sValue.IndexOf(_dpc, 0)))
							_sValue += _dpc;
						break;

					//Minus sign.
					case 14:
						// Minus toggles the sign. On "0" it gives "-0", and the next digit turns
						// that into "-5".
						if (_sValue.StartsWith(_minus.ToString()))
							_sValue = _sValue.Substring(1);
						else
							_sValue = _minus + _sValue;
						break;
				}

				ShowValue();
			}
		}

		#endregion

		#region Private interface

		/// <summary>Builds the pad set.</summary>
		private void BuildPadSet()
		{
			// Slot index equals the designer button's number, so a map entry chooses the digit for
			// that grid cell.
			_padSet = new Button[10];
			_padSet[0] = btn0; _padSet[1] = btn1; _padSet[2] = btn2;	// array ordering set for
			_padSet[3] = btn3; _padSet[4] = btn4; _padSet[5] = btn5;	// mimicking usual keypad
			_padSet[6] = btn6; _padSet[7] = btn7; _padSet[8] = btn8;	// layouts
			_padSet[9] = btn9;
		}

		/// <summary>
		/// Preparepads this instance.
		/// </summary>
		private void PreparePad()
		{
			switch (_layout)
			{
				case PadLayout.Calculator : 
					for (int q = 0; q < _padSet.Length; q++)
					{
						_padSet[q].Text = _mapCalculator[q];
						_padSet[q].Tag = _mapCalculator[q];
					}
					break;
				case PadLayout.Telephone : 
					for (int q = 0; q < _padSet.Length; q++)
					{
						_padSet[q].Text = _mapTelephone[q];
						_padSet[q].Tag = _mapTelephone[q];
					}
					break;
				case PadLayout.Welsh : 
					for (int q = 0; q < _padSet.Length; q++)
					{
						_padSet[q].Text = _mapWelsh[q];
						_padSet[q].Tag = _mapWelsh[q];
					}
					break;
			}

			if (_useFloat)
			{
				btnDP.Text = _dpc.ToString();
				_sValue = _nValueF.ToString();
			}
			else
				_sValue = _nValueI.ToString();

			// make the decimal point button visible only when needed
			btnDP.Visible = _useFloat;

			// Reading Handle creates the text box window if it does not yet exist, so the caret
			// can be hidden.
			HideCaret(dspValue.Handle);

			ShowValue();
		}

		/// <summary>
		/// Determines whether this instance can add digit.
		/// </summary>
		private bool CanAddDigit()
		{
			int n;
			
			// does the string representation of 
			// the number have too many digits already?
			n = _useFloat ? 15 : 8;
			// Length is compared with <=, so one more character is still accepted at the limit.
			// Integers reach 9 digits ("12345678" accepts a ninth) and floats reach 16, with one
			// extra allowed for the sign and one for the separator.
			n += _sValue.StartsWith(_minus.ToString()) ? 1 : 0;
			n += (_useFloat && (-1 != _sValue.IndexOf(_dpc))) ? 1 : 0;
			return _sValue.Length <= n;
		}

		/// <summary>
		/// Show the current value in the display
		/// </summary>
		private void ShowValue()
		{
			dspValue.Text = _sValue;
		}

		#endregion

		#region Preventing cursor in display box

		/// <summary>
		/// Discard key presses typed into the display
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The EventArgs instance containing the event data.</param>
		private void dspValue_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Marking the key as handled stops typed characters from entering the box, so the
			// buttons remain the only way to edit the value.
			e.Handled = true;	// processing of keys not wanted (so that only valid values are handled)
		}

		/// <summary>
		/// Attempt to prevent the cursor (caret) from appearing in the textbox.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The EventArgs instance containing the event data.</param>
		private void dspValue_MouseMove(object sender, MouseEventArgs e)
		{
			// The selection is collapsed and the caret hidden again on each mouse move, because
			// clicking the box can bring the caret back.
			dspValue.SelectionStart = 0;
			dspValue.SelectionLength = 0;
			if (dspValue.IsHandleCreated)
				HideCaret(dspValue.Handle);
		}

		[DllImport("User32", EntryPoint = "HideCaret")]
		private static extern bool HideCaret(IntPtr hWnd);

		#endregion
	}
}
