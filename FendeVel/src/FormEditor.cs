/*
 * Provides the main window of a neural-network editor: a panel on which neurons and weighted links
 * are drawn, a menu and toolbar that pick one of three editing modes, and commands to step, reset,
 * save, load and optimise the network. All network state lives in the neurons Hashtable, keyed by
 * integer IDs handed out from nextID, and each neuron keeps its links in its own weights table
 * keyed by the other neuron's ID. Loading, resetting and stepping change that table and then
 * invalidate the form, whose OnPaint forwards the repaint to the panel, where panelNetEditor_Paint
 * redraws every neuron and link. Saving writes neurons in ascending ID order and renumbers links
 * to match, so loading, which hands out IDs in line order, rebuilds the same connections.
 */
namespace FendeVel
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Collections;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;


	public partial class FormEditor : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu menuGlowne;

		private System.Windows.Forms.MenuItem menuItemHelpAbout;
		private System.Windows.Forms.MenuItem menuItemHelp;
		private System.Windows.Forms.MenuItem menuItemEditor;
		private System.Windows.Forms.ToolBarButton tbbNewNeuron;
		private System.Windows.Forms.ToolBarButton tbbNewLine;
		private System.Windows.Forms.ToolBarButton tbbSelectNeuron;
		private System.Windows.Forms.MenuItem menuItemEditorNN;
		private System.Windows.Forms.MenuItem menuItemEditorSN;
		private System.Windows.Forms.MenuItem menuItemEditorNL;
		private System.Windows.Forms.ToolBar tbMain;
		private System.Windows.Forms.MenuItem NetworkOneStep;
		private System.Windows.Forms.MenuItem menuItemNetwork;
		private System.Windows.Forms.MenuItem menuItemNetworkSave;
		private System.Windows.Forms.SaveFileDialog saveNetworkDialog;
		private System.Windows.Forms.MenuItem menuItemNetworkNew;
		private System.Windows.Forms.MenuItem menuItemNetworkOpen;
		private System.Windows.Forms.OpenFileDialog openNetworkDialog;
		private System.Windows.Forms.MenuItem NetworkReset;
		private System.Windows.Forms.Panel panelNetEditor;
		private System.Windows.Forms.MenuItem menuItemNetworkOptimize;
		private System.Windows.Forms.MenuItem menuItemEditorCreate;
		private System.Windows.Forms.MenuItem menuItemOptions;
		private System.Windows.Forms.MenuItem menuItemHelpHelp;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
	
		/// <summary>
		/// Cleared on panel mouse-up and whenever the network is reinitialised.
		/// </summary>
		private bool bMoving = false;
		/// <summary>
		/// Seeded once in the constructor and passed to every NeuronRandom and to each randomising
		/// reset call, so they all draw from one sequence.
		/// </summary>
		public Random r;

		/// <summary>
		/// Width 2 pen used both to draw links and, in the double-click hit test, as the width of
		/// the clickable band around a link.
		/// </summary>
		private Pen myPenLink;		
		private int actNeuron;
		private int nXbefore;
		public  int nYbefore;

		/// <summary>
		/// Maps int IDs to Neuron objects; keys come from nextID, so they lie in 0..nextID-1, which
		/// is exactly the range that saving and getNumberOfNeuron scan.
		/// </summary>
		public Hashtable neurons;

		/// <summary>
		/// Last stored pointer position, read by the double-click hit tests and by the rubber-band
		/// line in the paint handler.
		/// </summary>
		public System.Drawing.Point mousePoint;

		/// <summary>
		/// True while no first neuron of a new link is chosen; when false and link mode is checked,
		/// painting draws a line from neuron firstNeuronLink to mousePoint.
		/// </summary>
		public bool bFirstNeuronLink;
		public int firstNeuronLink;
		public int secondNeuronLink;

		/// <summary>
		/// Next free neuron key; createNeuron increments it only when it actually adds a neuron.
		/// </summary>
		private int nextID;

		public FormEditor()
		{ 
			// Must run before initializeNetwork, which sets the toolbar buttons and menu items
			// created here.
			InitializeComponent();

			// A fixed seed makes every run produce the same sequence of random weights, outputs
			// and parameters.
			r = new Random(601);	// zarodkowanie generatora

			// tworzy pioro rysujace linki
			myPenLink = new Pen(Color.Black, 2);


			// inicjalizacja sieci 
			initializeNetwork();
			// wlaczenie autoscrolla na panelu
			panelNetEditor.AutoScroll = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.menuGlowne = new System.Windows.Forms.MainMenu();
			this.menuItemNetwork = new System.Windows.Forms.MenuItem();
			this.menuItemNetworkNew = new System.Windows.Forms.MenuItem();
			this.menuItemNetworkOpen = new System.Windows.Forms.MenuItem();
			this.menuItemNetworkSave = new System.Windows.Forms.MenuItem();
			this.menuItemEditor = new System.Windows.Forms.MenuItem();
			this.menuItemEditorSN = new System.Windows.Forms.MenuItem();
			this.menuItemEditorNN = new System.Windows.Forms.MenuItem();
			this.menuItemEditorNL = new System.Windows.Forms.MenuItem();
			this.NetworkOneStep = new System.Windows.Forms.MenuItem();
			this.NetworkReset = new System.Windows.Forms.MenuItem();
			this.menuItemNetworkOptimize = new System.Windows.Forms.MenuItem();
			this.menuItemHelp = new System.Windows.Forms.MenuItem();
			this.menuItemHelpAbout = new System.Windows.Forms.MenuItem();
			this.tbMain = new System.Windows.Forms.ToolBar();
			this.tbbSelectNeuron = new System.Windows.Forms.ToolBarButton();
			this.tbbNewNeuron = new System.Windows.Forms.ToolBarButton();
			this.tbbNewLine = new System.Windows.Forms.ToolBarButton();
			this.saveNetworkDialog = new System.Windows.Forms.SaveFileDialog();
			this.openNetworkDialog = new System.Windows.Forms.OpenFileDialog();
			this.panelNetEditor = new System.Windows.Forms.Panel();
			this.menuItemEditorCreate = new System.Windows.Forms.MenuItem();
			this.menuItemOptions = new System.Windows.Forms.MenuItem();
			this.menuItemHelpHelp = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// menuGlowne
			// 
			this.menuGlowne.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItemNetwork,
																					   this.menuItemEditor,
																					   this.menuItemOptions,
																					   this.menuItemHelp});
			// 
			// menuItemNetwork
			// 
			this.menuItemNetwork.Index = 0;
			this.menuItemNetwork.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.menuItemNetworkNew,
																							this.menuItemNetworkOpen,
																							this.menuItemNetworkSave});
			this.menuItemNetwork.Text = "&Network";
			// 
			// menuItemNetworkNew
			// 
			this.menuItemNetworkNew.Index = 0;
			this.menuItemNetworkNew.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.menuItemNetworkNew.Text = "&New";
			this.menuItemNetworkNew.Click += new System.EventHandler(this.menuItemNetworkNew_Click);
			// 
			// menuItemNetworkOpen
			// 
			this.menuItemNetworkOpen.Index = 1;
			this.menuItemNetworkOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.menuItemNetworkOpen.Text = "&Open";
			this.menuItemNetworkOpen.Click += new System.EventHandler(this.menuItemNetworkOpen_Click);
			// 
			// menuItemNetworkSave
			// 
			this.menuItemNetworkSave.Index = 2;
			this.menuItemNetworkSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.menuItemNetworkSave.Text = "&Save";
			this.menuItemNetworkSave.Click += new System.EventHandler(this.menuItemNetworkSave_Click);
			// 
			// menuItemEditor
			// 
			this.menuItemEditor.Index = 1;
			this.menuItemEditor.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.menuItemEditorCreate,
																						   this.menuItemEditorSN});
			this.menuItemEditor.Text = "&Editor";
			// 
			// menuItemEditorSN
			// 
			this.menuItemEditorSN.Index = 1;
			this.menuItemEditorSN.RadioCheck = true;
			this.menuItemEditorSN.Text = "&Select neuron";
			this.menuItemEditorSN.Click += new System.EventHandler(this.menuItemEditorSN_Click);
			// 
			// menuItemEditorNN
			// 
			this.menuItemEditorNN.Index = 0;
			this.menuItemEditorNN.RadioCheck = true;
			this.menuItemEditorNN.Text = "&New neuron";
			this.menuItemEditorNN.Click += new System.EventHandler(this.menuItemEditorNN_Click);
			// 
			// menuItemEditorNL
			// 
			this.menuItemEditorNL.Index = 1;
			this.menuItemEditorNL.RadioCheck = true;
			this.menuItemEditorNL.Text = "New &connect";
			this.menuItemEditorNL.Click += new System.EventHandler(this.menuItemEditorNL_Click);
			// 
			// NetworkOneStep
			// 
			this.NetworkOneStep.Index = 1;
			this.NetworkOneStep.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			this.NetworkOneStep.Text = "&Iterate network";
			this.NetworkOneStep.Click += new System.EventHandler(this.NetworkOneStep_Click);
			// 
			// NetworkReset
			// 
			this.NetworkReset.Index = 2;
			this.NetworkReset.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
			this.NetworkReset.Text = "&Reset network";
			this.NetworkReset.Click += new System.EventHandler(this.NetworkReset_Click);
			// 
			// menuItemNetworkOptimize
			// 
			this.menuItemNetworkOptimize.Index = 0;
			this.menuItemNetworkOptimize.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.menuItemNetworkOptimize.Text = "&Optimization";
			this.menuItemNetworkOptimize.Click += new System.EventHandler(this.menuItemNetworkOptimize_Click);
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.Index = 3;
			this.menuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemHelpHelp,
																						 this.menuItemHelpAbout});
			this.menuItemHelp.Text = "&Help";
			// 
			// menuItemHelpAbout
			// 
			this.menuItemHelpAbout.Index = 1;
			this.menuItemHelpAbout.Text = "&About";
			this.menuItemHelpAbout.Click += new System.EventHandler(this.menuItemHelpAbout_Click);
			// 
			// tbMain
			// 
			this.tbMain.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					  this.tbbSelectNeuron,
																					  this.tbbNewNeuron,
																					  this.tbbNewLine});
			this.tbMain.Location = new System.Drawing.Point(0, 0);
			this.tbMain.Name = "tbMain";
			this.tbMain.ShowToolTips = true;
			this.tbMain.Size = new System.Drawing.Size(824, 42);
			this.tbMain.TabIndex = 3;
			this.tbMain.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbMain_ButtonClick);
			// 
			// tbbSelectNeuron
			// 
			this.tbbSelectNeuron.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.tbbSelectNeuron.Text = "Select neuron";
			this.tbbSelectNeuron.ToolTipText = "Selects Neuron to move it";
			// 
			// tbbNewNeuron
			// 
			this.tbbNewNeuron.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.tbbNewNeuron.Text = "New neuron";
			this.tbbNewNeuron.ToolTipText = "Create new Neuron";
			// 
			// tbbNewLine
			// 
			this.tbbNewLine.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.tbbNewLine.Text = "New connect";
			this.tbbNewLine.ToolTipText = "Connect two neurons";
			// 
			// saveNetworkDialog
			// 
			this.saveNetworkDialog.FileName = "doc1";
			this.saveNetworkDialog.Filter = "Neural networks files|*.nnt";
			// 
			// openNetworkDialog
			// 
			this.openNetworkDialog.Filter = "Neural networks files|*.nnt";
			// 
			// panelNetEditor
			// 
			this.panelNetEditor.AutoScroll = true;
			this.panelNetEditor.AutoScrollMargin = new System.Drawing.Size(5, 5);
			this.panelNetEditor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelNetEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelNetEditor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.panelNetEditor.Location = new System.Drawing.Point(0, 42);
			this.panelNetEditor.Name = "panelNetEditor";
			this.panelNetEditor.Size = new System.Drawing.Size(824, 407);
			this.panelNetEditor.TabIndex = 4;
			this.panelNetEditor.Resize += new System.EventHandler(this.panelNetEditor_Resize);
			this.panelNetEditor.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelNetEditor_MouseUp);
			this.panelNetEditor.Paint += new System.Windows.Forms.PaintEventHandler(this.panelNetEditor_Paint);
			this.panelNetEditor.DoubleClick += new System.EventHandler(this.panelNetEditor_DoubleClick);
			this.panelNetEditor.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelNetEditor_MouseMove);
			this.panelNetEditor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelNetEditor_MouseDown);
			// 
			// menuItemEditorCreate
			// 
			this.menuItemEditorCreate.Index = 0;
			this.menuItemEditorCreate.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItemEditorNN,
																					  this.menuItemEditorNL});
			this.menuItemEditorCreate.Text = "&Create";
			// 
			// menuItemOptions
			// 
			this.menuItemOptions.Index = 2;
			this.menuItemOptions.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItemNetworkOptimize,
																					  this.NetworkOneStep,
																					  this.NetworkReset});
			this.menuItemOptions.Text = "&Options";
			// 
			// menuItemHelpHelp
			// 
			this.menuItemHelpHelp.Index = 0;
			this.menuItemHelpHelp.Text = "&Help";
			this.menuItemHelpHelp.Click += new System.EventHandler(this.menuItemHelpHelp_Click);
			// 
			// FormEditor
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(824, 449);
			this.Controls.Add(this.panelNetEditor);
			this.Controls.Add(this.tbMain);
			this.Menu = this.menuGlowne;
			this.Name = "FormEditor";
			this.Text = "Brain optimizer for Framsticks ver. 1.0";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new FormEditor());
		}


		private void menuItemHelpAbout_Click(object sender, System.EventArgs e)
		{
			FormAbout fbox = new FormAbout();
			fbox.ShowDialog(this);
		}

		/// <summary>
		/// Repainting the form only invalidates the panel, so this.Invalidate() calls elsewhere end
		/// up in panelNetEditor_Paint.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{ 
			panelNetEditor.Invalidate();
		}


		/// <summary>
		/// The form-level mouse overrides are empty; editing input goes through the panelNetEditor
		/// handlers wired in InitializeComponent.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
		}

		protected override void OnDoubleClick(EventArgs e)
		{
		}

		/// <summary>
		/// The three editing modes are mutually exclusive: each mode handler sets all three menu
		/// checks and all three toolbar buttons together so menu and toolbar stay in step. Choosing
		/// the already checked item changes nothing.
		/// </summary>
		private void menuItemEditorSN_Click(object sender, System.EventArgs e)
		{
			if(menuItemEditorSN.Checked==false)
			{
				menuItemEditorSN.Checked = true;
				menuItemEditorNL.Checked = false;
				menuItemEditorNN.Checked = false;
				tbbSelectNeuron.Pushed = true;
				tbbNewNeuron.Pushed = false;
				tbbNewLine.Pushed = false;
			}
		}

		private void menuItemEditorNN_Click(object sender, System.EventArgs e)
		{
			if(menuItemEditorNN.Checked==false)
			{
				menuItemEditorNN.Checked = true;
				menuItemEditorNL.Checked = false;
				menuItemEditorSN.Checked = false;
				tbbSelectNeuron.Pushed = false;
				tbbNewNeuron.Pushed = true;
				tbbNewLine.Pushed = false;
		
			}
		}

		private void menuItemEditorNL_Click(object sender, System.EventArgs e)
		{
			if(menuItemEditorNL.Checked==false)
			{
				menuItemEditorNL.Checked = true;
				menuItemEditorSN.Checked = false;
				menuItemEditorNN.Checked = false;
				tbbSelectNeuron.Pushed = false;
				tbbNewNeuron.Pushed = false;
				tbbNewLine.Pushed = true;
			}
		}

		/// <summary>
		/// The clicked toggle button is always set pushed, even if it already was, so one mode
		/// stays selected and the menu checks follow the toolbar.
		/// </summary>
		private void tbMain_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button == tbbNewNeuron)
			{
				menuItemEditorSN.Checked = false;
				menuItemEditorNL.Checked = false;
				menuItemEditorNN.Checked = true;
				tbbSelectNeuron.Pushed = false;
				tbbNewNeuron.Pushed = true;
				tbbNewLine.Pushed = false;
			
			}
			else if(e.Button == tbbNewLine)
			{
				menuItemEditorSN.Checked = false;
				menuItemEditorNL.Checked = true;
				menuItemEditorNN.Checked = false;
				tbbSelectNeuron.Pushed = false;
				tbbNewNeuron.Pushed = false;
				tbbNewLine.Pushed = true;
			}
			else if(e.Button == tbbSelectNeuron)
			{
				menuItemEditorSN.Checked = true;
				menuItemEditorNL.Checked = false;
				menuItemEditorNN.Checked = false;
				tbbSelectNeuron.Pushed = true;
				tbbNewNeuron.Pushed = false;
				tbbNewLine.Pushed = false;
			}
		}

		/// <summary>
		/// Runs in two separate passes: every neuron's calculateInput runs before any neuron's
		/// CalculateOutput, so no input in a step is gathered after some other neuron has already
		/// recalculated its output in that step.
		/// </summary>
		public void networkStep()
		{
			// przetworzenie wejsc neuronow
			IDictionaryEnumerator ie = neurons.GetEnumerator();
			while(ie.MoveNext())
				((Neuron)ie.Value).calculateInput(neurons);
		
			// przetworzenie wszystkich neuronow
			ie = neurons.GetEnumerator();
			while(ie.MoveNext())
				((Neuron)ie.Value).CalculateOutput();

			// Invalidating the form reaches the panel through OnPaint, so the new outputs are
			// redrawn.
			this.Invalidate();
		}
		private void NetworkOneStep_Click(object sender, System.EventArgs e)
		{
			networkStep();
		}

		/// <summary>
		/// Converts a key into its position among existing keys in ascending order, the index used
		/// in saved files. With keys 0, 2 and 5 present and nextID 6, key 5 gives 2. Returns -1 for
		/// a key that is absent or not below nextID.
		/// </summary>
		private int getNumberOfNeuron(int nKey)
		{
			int ret = 0;
			for(int i=0;i<=nextID-1;i++)
			{
				if(neurons[i]!=null)
				{
					if(i == nKey)
						return(ret);
					ret++;
				}
			}
			return(-1);
		}

		private void menuItemNetworkSave_Click(object sender, System.EventArgs e)
		{
			// Cancelling the dialog leaves nothing written.
			if(saveNetworkDialog.ShowDialog(this)!=DialogResult.OK)
				return;

			IDictionaryEnumerator ie	= neurons.GetEnumerator();
			string fileName				= saveNetworkDialog.FileName;
			// Creates the file or overwrites an existing one.
			StreamWriter streamWrite	= File.CreateText(fileName);

			// Neurons are written in ascending key order, so the n-th line written matches index n
			// from getNumberOfNeuron.
			for(int i=0;i<=nextID-1;i++)
			{
				if(neurons[i]!=null)
				{
					object neuron = neurons[i];
					streamWrite.Write("n:d=\"");
					// Matches the exact runtime type name, so a subclass gets no type prefix.
					// Numbers use en-GB so the decimal separator is a dot, matching the culture
					// the loader parses with. A random neuron at (10,20) becomes
					// n:d="Rnd:x=10,y=20".
					if(neuron.GetType().ToString().CompareTo("FendeVel.NeuronDifferentiate")==0)
						streamWrite.Write("D:prevInput={0},", Convert.ToString(((NeuronDifferentiate)neuron).prevInput, new System.Globalization.CultureInfo("en-GB")));
					else if(neuron.GetType().ToString().CompareTo("FendeVel.NeuronConstant") == 0 )
						streamWrite.Write("*:const={0},", 1);
					else if(neuron.GetType().ToString().CompareTo("FendeVel.NeuronRandom")==0)
						streamWrite.Write("Rnd:");
					else if(neuron.GetType().ToString().CompareTo("FendeVel.NeuronSigmoidN")==0)
						streamWrite.Write("N:sigmo={0},force={1},inertia={2},",  Convert.ToString(((NeuronSigmoidN)neuron).sigmo, new System.Globalization.CultureInfo("en-GB")) , Convert.ToString(((NeuronSigmoidN)neuron).force, new System.Globalization.CultureInfo("en-GB")), Convert.ToString(((NeuronSigmoidN)neuron).inertia, new System.Globalization.CultureInfo("en-GB")));
					else if(neuron.GetType().ToString().CompareTo("FendeVel.NeuronSigmoidNu")==0)
						streamWrite.Write("Nu:sigmo={0},force={1},inertia={2},", Convert.ToString(((NeuronSigmoidNu)neuron).sigmo, new System.Globalization.CultureInfo("en-GB")), Convert.ToString(((NeuronSigmoidNu)neuron).force, new System.Globalization.CultureInfo("en-GB")), Convert.ToString(((NeuronSigmoidNu)neuron).inertia, new System.Globalization.CultureInfo("en-GB")));
					else if(neuron.GetType().ToString().CompareTo("FendeVel.NeuronSinusoid")==0)
						streamWrite.Write("Sin:f={0},t={1},", Convert.ToString(((NeuronSinusoid)neuron).f0, new System.Globalization.CultureInfo("en-GB")), Convert.ToString(((NeuronSinusoid)neuron).t, new System.Globalization.CultureInfo("en-GB")));
					else if(neuron.GetType().ToString().CompareTo("FendeVel.NeuronThreshold")==0)
						streamWrite.Write("Thr:t={2},lo={1},hi={0},", Convert.ToString(((NeuronThreshold)neuron).hi, new System.Globalization.CultureInfo("en-GB")), Convert.ToString(((NeuronThreshold)neuron).lo, new System.Globalization.CultureInfo("en-GB")),Convert.ToString(((NeuronThreshold)neuron).t, new System.Globalization.CultureInfo("en-GB")));
					// Every neuron line ends with x, y and a closing quote, which the loader uses
					// to end the parameter list.
					streamWrite.Write("x={0},y={1}\"\n", ((Neuron)neuron).point.X, ((Neuron)neuron).point.Y);
				}
			}
			// Rewinds an enumerator that has not been used yet, so the link pass starts from the
			// first neuron.
			ie.Reset();
			while(ie.MoveNext())
			{
				IDictionaryEnumerator ie2 = ((Neuron)ie.Value).weights.GetEnumerator();
				// Both ends are converted to compact indices so the c: lines refer to neuron line
				// positions rather than raw keys.
				int neuron1 = getNumberOfNeuron((int)ie.Key); 
				while(ie2.MoveNext())
				{
					int	neuron2 = getNumberOfNeuron((int)ie2.Key);							
					// The comma-plus-space separators must match the loader, which skips two
					// characters after each comma.
					streamWrite.WriteLine("c:{0}, {1}, {2}", neuron1, neuron2, Convert.ToString(((Weight)ie2.Value).dValue, new System.Globalization.CultureInfo("en-GB")));
				}
			}

			streamWrite.Close();	// zamkniecie pliku
		}

		/// <summary>
		/// Discards the whole network by replacing the table, restarts IDs at 0 and puts the editor
		/// back into new-neuron mode.
		/// </summary>
		private void initializeNetwork()
		{
			// editor_mode
			tbbNewNeuron.Pushed = true;
			tbbNewLine.Pushed = false;
			tbbSelectNeuron.Pushed = false;
			menuItemEditorNN.Checked = true;
			menuItemEditorNL.Checked = false;
			menuItemEditorSN.Checked = false;

			// inicjalizacja wszystkich zmiennych
			neurons					 = new Hashtable();

			bMoving					 = false;
			bFirstNeuronLink		 = true;
			nXbefore				 = 0;
			nYbefore				 = 0;
			nextID					 = 0;
		}

		private void menuItemNetworkNew_Click(object sender, System.EventArgs e)
		{
			initializeNetwork();
			this.Invalidate();
		}

		/// <summary>
		/// Builds one neuron from parsed key/value strings and stores it under nextID. x and y go
		/// through Convert.ToInt16, so values beyond -32768..32767 throw. A missing numeric key
		/// converts to 0 for coordinates and doubles alike. output is optional and defaults to 0.0.
		/// An unknown type adds nothing and leaves nextID unchanged, which shifts the indices that
		/// later c: lines point to.
		/// </summary>
		private void createNeuron(string sNeuronType, Hashtable paramTable)
		{ 
			Point p = new Point( Convert.ToInt16( (string)paramTable["x"] ), Convert.ToInt16( (string)paramTable["y"] ) );
			double output;
			if(paramTable["output"]!=null)
				output =				Convert.ToDouble( (string)paramTable["output"], new System.Globalization.CultureInfo("en-GB") );
			else
				output = 				0.0;
			// The constant neuron takes only its position; other keys on its line are ignored.
			if( sNeuronType.CompareTo("*")==0)
			{		
				neurons.Add( nextID,	  
							 new NeuronConstant(p));
				nextID++;
			}
			else if( sNeuronType.CompareTo("D") == 0)
			{
				neurons.Add( nextID,
							 new NeuronDifferentiate(p, Convert.ToDouble( (string)paramTable["prevInput"], new System.Globalization.CultureInfo("en-GB") ), output, false));
				nextID++;
			}
			else if( sNeuronType.CompareTo("Rnd") == 0)
			{
				neurons.Add( nextID,
							 new NeuronRandom(p, output, false, r));
				nextID++;
			}
			else if( sNeuronType.CompareTo("N") == 0)
			{
				neurons.Add( nextID,
				new NeuronSigmoidN(p, Convert.ToDouble( (string)paramTable["sigmo"], new System.Globalization.CultureInfo("en-GB") ),
				                   Convert.ToDouble( (string)paramTable["force"], new System.Globalization.CultureInfo("en-GB")),
								    Convert.ToDouble( (string)paramTable["inertia"], new System.Globalization.CultureInfo("en-GB")), output, false));
				nextID++;
			}
			else if( sNeuronType.CompareTo("Nu") == 0)
			{
				neurons.Add( nextID,
				new NeuronSigmoidNu(p, Convert.ToDouble( (string)paramTable["sigmo"], new System.Globalization.CultureInfo("en-GB") ),
				Convert.ToDouble( (string)paramTable["force"], new System.Globalization.CultureInfo("en-GB")),
				Convert.ToDouble( (string)paramTable["inertia"], new System.Globalization.CultureInfo("en-GB")),output, false));
				nextID++;
			}
			else if( sNeuronType.CompareTo("Sin") == 0)
			{
				// The constructor receives t before f, the reverse of the order in which the save
				// code writes them.
				neurons.Add( nextID,
				new NeuronSinusoid(p, Convert.ToDouble( (string)paramTable["t"], new System.Globalization.CultureInfo("en-GB") ),
				Convert.ToDouble( (string)paramTable["f"], new System.Globalization.CultureInfo("en-GB")), output, false));
				nextID++;
			}
			else if( sNeuronType.CompareTo("Thr") == 0)
			{
				neurons.Add( nextID,
				new NeuronThreshold(p, Convert.ToDouble( (string)paramTable["t"], new System.Globalization.CultureInfo("en-GB")),
				Convert.ToDouble( (string)paramTable["hi"], new System.Globalization.CultureInfo("en-GB")),
				Convert.ToDouble( (string)paramTable["lo"], new System.Globalization.CultureInfo("en-GB")),output, false));
				nextID++;
			}
			
		}

		private void menuItemNetworkOpen_Click(object sender, System.EventArgs e)
		{
			if(openNetworkDialog.ShowDialog(this)!=DialogResult.OK)
				return;
			// reset network
			initializeNetwork();
			string fileName	= openNetworkDialog.FileName;							// nazwa pliku
			StreamReader sr	= File.OpenText(fileName);								// plik
			string input;
			try
			{
				while ((input=sr.ReadLine())!=null)
				{
					// Traced on n:d="Rnd:x=10,y=20": the scan finds d at index 2 and skips three
					// characters to index 5. It reads Rnd up to the colon, then reads pairs x=10
					// and y=20 until the closing quote at index 18.
					if(input.Length > 0 && input[0] == 'n')
					{
						for(int i=1;i < input.Length;i++)
						{
							if(input[i]=='d')
							{
								// Skips the d, the equals sign and the opening quote, landing on
								// the first character of the type name.
								i += 3;
								string neuronType = "";
								while(input[i]!=':')
								{
									neuronType += input[i];
									i++;
								}
								Hashtable h = new Hashtable();
								// Each pass steps over the colon or comma before a key, reads the
								// key up to '=', then the value up to ',' or the closing quote,
								// and stops once the quote is reached.
								while(input[i]!='\"')
								{
									i++;
									string key = "";
									while(input[i]!='=')
									{
										key += input[i];
										i++;
									}
									i++;
									string data ="";
									while(input[i]!=',' && input[i]!='\"')
									{
										data += input[i];
										i++;
									}
									h.Add(key, data);
								}
								createNeuron(neuronType, h);
							}
						}
					} 
					else if(input.Length > 0 && input[0] == 'c')
					{
						// Parses c:from, to, weight: the first index starts after c:, and each
						// later field starts two characters past the previous comma.
						int i = 2;
						string n1 = "";
						while(input[i]!=',')
						{
							n1 += input[i];
							i++;
						}
						i += 2;
						string n2 = "";
						while(input[i]!=',')
						{
							n2 += input[i];
							i++;
						}
						i += 2;
						string weight = "";
						while(i < input.Length)
						{
							weight += input[i];
							i++;
						}
					
						// Convert.ToInt16 throws on indices outside the Int16 range.
						int neuron2 = Convert.ToInt16(n2);
						int neuron1 = Convert.ToInt16(n1);
						((Neuron)neurons[neuron1]).weights.Add(neuron2, new Weight(Convert.ToDouble(weight, new System.Globalization.CultureInfo("en-GB")), true));
					}
					else 
					{
						// Shown once for each unrecognised line, empty lines included; reading
						// then goes on with the next line.
						MessageBox.Show("Error reading file!");
					}
				}
			}
			finally
			{
				// Closes the file even when a malformed line throws; neurons and links read before
				// that point stay in the table.
				sr.Close();
			}

			// Grows the scrollable area to cover the loaded neurons before repainting.
			updatePanelNetEditorAutoscrollMinSize();
			this.Invalidate();
		}

		/// <summary>
		/// Each flag picks random values for its part; outputs and states left unflagged start
		/// again from their rest values.
		/// </summary>
		public void resetNetwork(bool bWeights, bool bOutputs, bool bStates, bool bParameters)
		{
			foreach( DictionaryEntry de in neurons)
			{
				// Flags are applied to each neuron in turn: output, then weights, then state, then
				// parameters.
				if(bOutputs)
					((Neuron)neurons[de.Key]).resetOutput(r);
				else
					((Neuron)neurons[de.Key]).resetOutput();
				if(bWeights)
					((Neuron)neurons[de.Key]).initializeWeights(-1,1,r);
				if(bStates)
					((Neuron)neurons[de.Key]).reset(r);
				else
					((Neuron)neurons[de.Key]).reset();
				if(bParameters)
					((Neuron)neurons[de.Key]).randomParam(r);
			}
			this.Invalidate();
		}
		private void NetworkReset_Click(object sender, System.EventArgs e)
		{
			// Randomises weights, outputs and states but keeps each neuron's parameters.
			resetNetwork(true, true, true, false);
		}

		private void panelNetEditor_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{	
			Graphics editorGraphics = e.Graphics;
			// AutoScrollPosition is negative or zero when scrolled, so shifting by it maps stored
			// content coordinates onto the visible area.
			editorGraphics.TranslateTransform(panelNetEditor.AutoScrollPosition.X, panelNetEditor.AutoScrollPosition.Y);
			IDictionaryEnumerator IDEnum = neurons.GetEnumerator();

			Font font = new Font("Times", 8);
			SolidBrush solid =  new SolidBrush(Color.Black);
			//rysowanie sieci
			while(IDEnum.MoveNext())
			{
			// narysuj neurony
				((Neuron)IDEnum.Value).Paint(editorGraphics);
				IDictionaryEnumerator IDEnum2 = ((Neuron)IDEnum.Value).weights.GetEnumerator(); 
				// wylistuj wszystkie polaczenia danego neuronu
				while(IDEnum2.MoveNext())
				{
					Point p1 = ((Neuron)IDEnum.Value).point;
					Point p2 = ((Neuron)neurons[IDEnum2.Key]).point;
					// Endpoints are nudged horizontally by -5 and +2 pixels before drawing.
					p1.Offset(-5,0);
					p2.Offset(2,0);
					editorGraphics.DrawLine(myPenLink, p1, p2);
					// narysuj tekst 
					int incX = (((Neuron)neurons[IDEnum2.Key]).point.X - ((Neuron)IDEnum.Value).point.X)/2;
					int incY = (((Neuron)neurons[IDEnum2.Key]).point.Y - ((Neuron)IDEnum.Value).point.Y)/2;

					Point pText = new Point( ((Neuron)IDEnum.Value).point.X + incX, ((Neuron)IDEnum.Value).point.Y + incY);
					// Shows the weight with at most one decimal, so 0.46 is drawn as 0.5.
					editorGraphics.DrawString( ((Weight)IDEnum2.Value).dValue.ToString("0.#"), font, solid, pText);
				}
			}
			// narysowanie linii laczacej nowy neuron z wskazanym
			if(bFirstNeuronLink == false)
				if(menuItemEditorNL.Checked == true)
					editorGraphics.DrawLine(myPenLink, ((Neuron)neurons[firstNeuronLink]).point, this.mousePoint);
			// Font and brush are created on every paint and released here.
			font.Dispose();
			solid.Dispose();
		}

		
		/// <summary>
		/// For each neuron in enumeration order, tests the neuron itself first and then its links;
		/// the first hit opens an editor and stops the search.
		/// </summary>
		private void panelNetEditor_DoubleClick(object sender, System.EventArgs e)
		{
			IDictionaryEnumerator IDEnum = neurons.GetEnumerator();
		
			while(IDEnum.MoveNext())
			{
				// klikniecie na neuronie
				if(((Neuron)IDEnum.Value).CheckIfOver(mousePoint))
				{
					actNeuron				= (int) IDEnum.Key;
					FormNeuronProperties o	= new FormNeuronProperties(neurons[actNeuron]);
					if(o.ShowDialog() == DialogResult.OK)
					{
						// Assigning into the table invalidates the running enumerator, so the
						// return right after is needed to avoid a failing MoveNext.
						neurons[actNeuron]	=o.getNeuron();
						this.Invalidate();
					}
					return;
				}
				// wylacznie weights 
				IDictionaryEnumerator IDEnum2 = ((Neuron)IDEnum.Value).weights.GetEnumerator();
				while(IDEnum2.MoveNext())
				{
					// stworzenie linii
					GraphicsPath path = new GraphicsPath();
					path.AddLine(((Neuron)IDEnum.Value).point, ((Neuron)neurons[IDEnum2.Key]).point);
					// sprawdzenie czy kliknieto na linie
					bool bOverLink = path.IsOutlineVisible(mousePoint, myPenLink);
					path.Dispose();
					if(bOverLink)
					{
						WeightEditor w = new WeightEditor((Weight)IDEnum2.Value);
						if(w.ShowDialog(this) == DialogResult.OK)
						{
							((Neuron)IDEnum.Value).weights[IDEnum2.Key] = w.weight;
							this.Invalidate();
							return;
						}
					}
				}

			}
		}

		/// <summary>
		/// Returns 0 for an empty network and never goes below 0, so negative coordinates don't
		/// shrink the scroll area.
		/// </summary>
		private int getMaxXPos()
		{
			int xMax = 0;
			IDictionaryEnumerator IDEnum = neurons.GetEnumerator();
			while(IDEnum.MoveNext())
			{
				if(((Neuron)IDEnum.Value).point.X > xMax)
					xMax =((Neuron)IDEnum.Value).point.X ;
			}

			return(xMax);
		}

		private int getMaxYPos()
		{
			int yMax = 0;
			IDictionaryEnumerator IDEnum = neurons.GetEnumerator();
			while(IDEnum.MoveNext())
			{
				if(((Neuron)IDEnum.Value).point.Y > yMax)
					yMax =((Neuron)IDEnum.Value).point.Y ;
			}

			return(yMax);
		}

		private void updatePanelNetEditorAutoscrollMinSize()
		{
			// Adds a 15-pixel margin: with neurons reaching (600,300) the scrollable area becomes
			// at least 615 by 315.
			panelNetEditor.AutoScrollMinSize = new Size(getMaxXPos() + 15, getMaxYPos() + 15);
		}

		/// <summary>
		/// AutoScrollPosition reads back as negative offsets but is set with positive ones, so
		/// -AutoScrollPosition.X is the current horizontal scroll. A point is past the right edge
		/// when its X exceeds the panel width plus that scroll, e.g. 900 for width 800 scrolled by
		/// 100.
		/// </summary>
		private void updatePanelNetEditorAutoScrollPosition(Point pPos)
		{
			//dolny prawy rog
			if(pPos.X > panelNetEditor.Width - panelNetEditor.AutoScrollPosition.X)
			{
				if(pPos.Y > panelNetEditor.Height - panelNetEditor.AutoScrollPosition.Y)
				{
					// The corner case is checked first so a point beyond both edges scrolls in
					// both directions at once, keeping a 15-pixel margin.
					panelNetEditor.AutoScrollPosition = new Point(pPos.X + 15, pPos.Y  + 15);
					return;
				}
			}
			// po prawej
			if(pPos.X > panelNetEditor.Width - panelNetEditor.AutoScrollPosition.X)
			{
				panelNetEditor.AutoScrollPosition = new Point(pPos.X  + 15 , -panelNetEditor.AutoScrollPosition.Y);
				return;
			}
			// od dolu
			if(pPos.Y > panelNetEditor.Height - panelNetEditor.AutoScrollPosition.Y )
			{
				panelNetEditor.AutoScrollPosition = new Point(-panelNetEditor.AutoScrollPosition.X, pPos.Y + 15);
				return;
			}
			// po lewej na gorze
			if(pPos.Y < -panelNetEditor.AutoScrollPosition.Y)
			{
				panelNetEditor.AutoScrollPosition = new Point(-panelNetEditor.AutoScrollPosition.X, pPos.Y  - 15);
				return;
			}
			// po lewej na dole
			if(pPos.X < -panelNetEditor.AutoScrollPosition.X)
			{
				panelNetEditor.AutoScrollPosition = new Point(pPos.X - 15, -panelNetEditor.AutoScrollPosition.Y);
				return;
			}
			if(pPos.X < -panelNetEditor.AutoScrollPosition.X)
			{
				if(pPos.Y < -panelNetEditor.AutoScrollPosition.Y)
				{
					panelNetEditor.AutoScrollPosition = new Point(pPos.X - 15, pPos.Y  - 15);
					return;
				}
			}
		}

		private void panelNetEditor_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Ends any drag started on the panel.
			bMoving = false;
		}

		private void vScrollBar2_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
		
		}

		private void panelNetEditor_Resize(object sender, System.EventArgs e)
		{
		}

		private void menuItemNetworkOptimize_Click(object sender, System.EventArgs e)
		{
			// Opened modeless with a reference to this editor, so the editor stays usable while it
			// is open.
			FormNetworkOptimization fOpt = new FormNetworkOptimization(this);
			fOpt.Show();
		}

		private void menuItemHelpHelp_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("Tu otworzy się przeglądarka WWW z oknem pomocy");
		}
		
	}
}
