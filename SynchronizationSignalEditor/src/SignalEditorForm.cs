/*
 * Provides a Windows Forms editor for the signals and targets held by the SignalManager singleton,
 * and for a Composition played through a CompositionPlayer. Signal edits, links, transforms,
 * clones and deletions change SignalManager state, and each handler then rebuilds the three sorted
 * list boxes from it. SetComposition must be called before play, reload or save, because those
 * paths use _player and _demo directly. Play toggles between playing and stopping; when recording
 * sources are queued, the shared recorder starts with the player and stops with it. Compositions
 * are serialized with BinaryFormatter to files in a "Compositions" folder under the startup path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Graphics;
using Graphics.Display.Settings;
using Graphics.Player;
using Synchronization.Midi;
using Synchronization.Recording;
using Synchronization.Signals;
using Synchronization.Signals.Transforms;
using Synchronization.Sources;
using Synchronization.Targets;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Synchronization.SignalEditor
{
	public class SignalEditorForm : Form
	{
		/// <summary>
		/// Folder name joined with the application startup path to build the default directory for
		/// every load and save.
		/// </summary>
		private const string compositionSubdirectory = "Compositions";
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox textBoxSamplingFrequency;
		private System.Windows.Forms.TextBox textBoxSignalTime;
		private System.Windows.Forms.Button buttonCloneSignal;
		private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
		private System.Windows.Forms.TextBox textBoxStartTime;
		private System.Windows.Forms.Button buttonReload;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.CheckBox checkBoxPeriodic;
		private System.Windows.Forms.TextBox textBoxPeriodLength;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Label labelSignalValue;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Button buttonRename;
		private System.Windows.Forms.ListBox listBoxSource;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonApplyTransformation;
		private System.Windows.Forms.TextBox textBoxValueOffset;
		private System.Windows.Forms.TextBox textBoxTimeOffset;
		private System.Windows.Forms.TextBox textBoxScale;
		private System.Windows.Forms.TextBox textBoxConstantValue;
		private System.Windows.Forms.TextBox textBoxSignalDescription;
		private System.Windows.Forms.Label labelCurrentChannel;
		private System.Windows.Forms.Button buttonCreateMidi;
		private System.Windows.Forms.Button buttonCreateConstant;
		private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ListBox listBoxLinked;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ToolStripMenuItem screenSettingsToolStripMenuItem;
		private System.Windows.Forms.Button buttonPlay;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button buttonAddRecordingSource;
		private System.Windows.Forms.ListBox listBoxRecordingSources;
		private System.Windows.Forms.MenuStrip editorMenuStrip;
		private System.Windows.Forms.Button buttonLinkSignal;
		private System.Windows.Forms.ListBox listBoxSignalTarget;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Set when the form closes so the code that owns the form can read it through
		/// ExitApplication.
		/// </summary>
		private bool _exitApplication = false;
		/// <summary>
		/// Both stay null until SetComposition supplies them; they are replaced when a composition
		/// is loaded or reloaded.
		/// </summary>
		private CompositionPlayer _player = null;
		private Composition _demo = null;
		/// <summary>
		/// Tracks whether the play button currently means stop, so ButtonPlayClick knows which way
		/// to toggle.
		/// </summary>
		private bool _playing = false;
		
		/// <summary>
		/// One recorder for the form's lifetime; signals queued in listBoxRecordingSources are
		/// created through it and recorded when playback starts.
		/// </summary>
		private SampledSignalRecorder recorder = new SampledSignalRecorder();

		private System.ComponentModel.IContainer components = null;

		public SignalEditorForm()
		{
			InitializeComponent();
			Closing += new CancelEventHandler(SignalEditorForm_Closing);
			
			// Subscribes to the MidiManager singleton so the channel label follows incoming MIDI
			// channel changes.
			MidiManager.Instance.ChannelUpdateEvent += new MidiManager.ChannelUpdateDelegate(UpdateChannelLabel);
			this.listBoxSource.SelectedIndexChanged += new EventHandler(UpdateDescriptionTextBox);

			this.textBoxSignalTime.TextChanged += new EventHandler(TimeChanged);
			
			// Sorting is turned on before the first fill, so rows added later, including the
			// single item added by ButtonCreateMidiClick, land in sorted position.
			listBoxSource.Sorted = true;
			listBoxSignalTarget.Sorted = true;
			listBoxLinked.Sorted = true;

			UpdateSignalsAndTargets();
		}

		private void UpdateChannelLabel(int channel)
		{
			labelCurrentChannel.Text = "Current channel: " + channel;
		}

		/// <summary>
		/// Runs on every edit of the time box and evaluates the selected signal at that time; empty
		/// or unparsable text leaves the previous value shown.
		/// </summary>
		public void TimeChanged(object sender, EventArgs e)
		{
			Signal signal = (Signal)listBoxSource.SelectedItem;
			if (signal == null)
			{
				return;
			}

			float time = ReadTextBoxFloat(this.textBoxSignalTime);
			if (float.IsNaN(time))
			{
				return;
			}

            float value = signal.GetValue(time);
            
            labelSignalValue.Text = "Value: " + value;
            // Update repaints the label at once instead of waiting for the next paint cycle.
            labelSignalValue.Update();
		}

		public void UpdateSignalsAndTargets()
		{
			UpdateSignalsAndTargets(true);
		}
		
		/// <summary>
		/// With populate false, the lists only repaint their current items; with true, all three
		/// are cleared and rebuilt from SignalManager.
		/// </summary>
		public void UpdateSignalsAndTargets(bool populate)
		{
			if (populate == false)
			{
				listBoxSignalTarget.Update();
				listBoxSource.Update();
				listBoxLinked.Update();
			}
			else
			{
				listBoxSignalTarget.Items.Clear();
				listBoxSource.Items.Clear();
				listBoxLinked.Items.Clear();
				
				foreach (DataSource source in SignalManager.Instance.GetSignals())
				{
					listBoxSource.Items.Add(source);
				}
				
				foreach (SignalTarget target in SignalManager.Instance.GetTargets())
				{
					listBoxSignalTarget.Items.Add(target);
					// A target whose signal name is no longer registered is reset and gets no row
					// in the linked list, so that list holds only pairs that resolve.
					if (SignalManager.Instance.ContainsSignal(target.TargetSignalName) == false)
					{
						target.Reset();
						continue;
					}
					
					Signal signal = SignalManager.Instance.GetSignal(target.TargetSignalName);
					// Each linked row is plain text, for example "Camera linked to Bass" when the
					// target's description is "Camera" and the signal's is "Bass".
					string linkDescription = target.Description + " linked to " + signal.Description;
					listBoxLinked.Items.Add(linkDescription);
				}
			}
		}

		private void UpdateRecordingSources()
		{
			// A list box keeps the text its items had when added, so they are added again.
			object[] sources = new object[listBoxRecordingSources.Items.Count];
			listBoxRecordingSources.Items.CopyTo(sources, 0);
			listBoxRecordingSources.Items.Clear();
			listBoxRecordingSources.Items.AddRange(sources);
		}

		public bool ExitApplication
		{
			get
			{
				return _exitApplication;
			}
		}

		public void SetComposition(CompositionPlayer player, Composition demo)
		{
			this._player = player;
			this._demo = demo;
		}

		void ButtonPlayClick(object sender, EventArgs e)
		{
			if (_playing == false)
			{
				StartPlaying();
			}
			else
			{
				StopPlaying();
			}
		}

		/// <summary>
		/// When recording sources are queued, this records and plays; otherwise it only plays. Both
		/// use the same start time, read from the start-time box.
		/// </summary>
		private void StartPlaying()
		{
			_playing = true;
			if (listBoxRecordingSources.Items.Count > 0)
			{
				buttonPlay.Text = "Stop recording";
				
				float samplingFrequency = ReadTextBoxFloat(textBoxSamplingFrequency);
				if (float.IsNaN(samplingFrequency))
				{
					// A blank or invalid frequency falls back to the library default instead of
					// aborting the recording.
					samplingFrequency = SampledSignal.defaultSamplingFrequency;
				}
				
				// The recorder is started before the player so that it is already running when
				// playback begins at that start time.
				recorder.StartRecording(samplingFrequency, GetStartTime());
			}
			else
			{
				buttonPlay.Text = "Stop playing";
			}
			buttonPlay.Update();
			_player.Play(_demo, GetStartTime());
		}

		/// <summary>
		/// Blank or unparsable text means start from 0; for example "12.5" yields 12.5 and "abc"
		/// yields 0.
		/// </summary>
		private float GetStartTime()
		{
			float startTime = ReadTextBoxFloat(this.textBoxStartTime);
			if (float.IsNaN(startTime))
			{
				startTime = 0;
			}
			return startTime;
		}

		/// <summary>
		/// The player is stopped first. If a recording was running, the queued sources are cleared
		/// and the lists rebuilt from SignalManager.
		/// </summary>
		private void StopPlaying()
		{
			_playing = false;
			_player.StopPlaying();
			if (recorder.Recording)
			{
				recorder.StopRecording();
				listBoxRecordingSources.Items.Clear();
				UpdateSignalsAndTargets();
			}

			buttonPlay.Text = "Play";
			buttonPlay.Update();
		}

		/// <summary>
		/// Stops playback or recording when the window closes, then sets the exit flag read through
		/// ExitApplication.
		/// </summary>
		void SignalEditorForm_Closing(object sender, CancelEventArgs e)
		{
			if (_playing)
			{
				StopPlaying();
			}
			
			_exitApplication = true;
		}

		/// <summary>
		/// Linking stores the source's integer Name in the target; the rebuild then shows the new
		/// pair in the linked list.
		/// </summary>
		void ButtonLinkSignalClick(object sender, EventArgs e)
		{
			SignalTarget target = (SignalTarget)listBoxSignalTarget.SelectedItem;
			DataSource source = (DataSource)listBoxSource.SelectedItem;
			if (target == null || source == null)
			{
				return;
			}
			
			if (source is Signal)
			{
				target.TargetSignalName = source.Name;
				UpdateSignalsAndTargets();
			}
			else
			{
				throw new NotImplementedException();
			}
		}

		void ExitToolStripMenuItemClick(object sender, EventArgs e)
		{
			Close();
		}

		void ScreenSettingsToolStripMenuItemClick(object sender, EventArgs e)
		{
			RenderingSettings settings = Graphics.Display.Settings.DisplaySettingsForm.ShowConfigDialog();
			// A null result from the settings dialog leaves the player's display settings as they
			// were.
			if (settings == null)
			{
				return;
			}
			_player.SetDisplaySettings(settings);
		}


		void OpenToolStripMenuItemClick(object sender, EventArgs e)
		{
			// The lists are rebuilt even when loading fails or is cancelled; _demo is replaced
			// only when a composition came back.
			Composition playLoaded = LoadComposition(true);
			UpdateSignalsAndTargets();
			if (playLoaded == null)
			{
				return;
			}
			
			this._demo = playLoaded;
		}

		void SaveAsToolStripMenuItemClick(object sender, EventArgs e)
		{
            SaveComposition(this._demo, null);
		}

		void SaveToolStripMenuItemClick(object sender, EventArgs e)
		{
			// Saves under the same default filename that LoadComposition opens when no name is
			// given.
			SaveComposition(this._demo, DemoComposition.demoFilename);
		}

        /// <summary>
        /// Opens either a file the user picks or the named file in the Compositions folder, then
        /// deserializes it through a CompositionBinder. Any open or read error is written to the
        /// console and gives null; the stream is closed in finally whether or not deserialization
        /// succeeds.
        /// </summary>
        public static Composition LoadComposition(bool showDialog, string filename = DemoComposition.demoFilename)
        {
            Stream demoFile = null;
			
            string path =
                Application.StartupPath + Path.DirectorySeparatorChar +
                compositionSubdirectory + Path.DirectorySeparatorChar;
            if (showDialog == true)
            {
                OpenFileDialog openDialog = new OpenFileDialog();
                openDialog.InitialDirectory = path;
                openDialog.Filter = "Composition files (*.composition)|*.composition|All files (*.*)|*.*";
                openDialog.FilterIndex = 1;
                openDialog.RestoreDirectory = true;

                if (openDialog.ShowDialog() != DialogResult.OK)
                {
                    // A cancelled dialog returns null without logging anything.
                    return null;
                }
                try
                {
                    demoFile = openDialog.OpenFile();
                }
                catch (Exception ex)
                {
                    ErrorWhileLoading(ex);
                    return null;
                }
            }
            else
            {
                try
                {
                    demoFile = File.Open(path + filename, FileMode.Open);
                }
                catch (Exception ex)
                {
                    ErrorWhileLoading(ex);
                    return null;
                }
            }

            if (demoFile == null)
            {
                return null;
            }

            IFormatter formatter = new BinaryFormatter();
            formatter.Binder = new CompositionBinder();
            Composition composition = null;
            try
            {
                composition = (Composition)formatter.Deserialize(demoFile);
            }
            catch (Exception ex)
            {
                ErrorWhileLoading(ex);
                return null;
            }
            finally
            {
                demoFile.Close();
            }

            return composition;
        }
        private static void ErrorWhileLoading(Exception e)
        {
            System.Console.WriteLine("An error occurred while trying to load a file. Make sure the file is valid.");
            System.Console.WriteLine(e.Message);
        }

        /// <summary>
        /// A null filename shows a save dialog; any other name is created, or overwritten, inside
        /// the Compositions folder, with failures to create it logged to the console.
        /// </summary>
        public void SaveComposition(Composition composition, string filename)
        {
			Stream file = null;
			string path =
			Application.StartupPath + Path.DirectorySeparatorChar +
				compositionSubdirectory + Path.DirectorySeparatorChar;
            if (filename == null)
            {
                SaveFileDialog saveDialog = new SaveFileDialog();
                saveDialog.InitialDirectory = path;
                saveDialog.Filter = "Composition files (*.composition)|*.composition|All files (*.*)|*.*";
                saveDialog.AddExtension = true;
                saveDialog.FilterIndex = 1;
				saveDialog.RestoreDirectory = true;
				if (saveDialog.ShowDialog() != DialogResult.OK)
                {
					return;
				}
                file = saveDialog.OpenFile();
            }
            else
            {
                try
                {
                    System.Console.WriteLine("Saving to " + path + filename);
                    file = File.Create(path + filename);
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine("Failed to save file.");
                    System.Console.WriteLine(ex.Message);
                    return;
                }
            }
            if (file == null)
            {
                return;
            }
            IFormatter formatter = new BinaryFormatter();
            formatter.Serialize(file, composition);
            file.Close();
        }


		void ButtonCreateMidiClick(object sender, EventArgs e)
		{
			// The handler returns early when GetLastMidiChannel returns -1; otherwise the new
			// signal is bound to the returned channel and labelled with the description box text.
			int currentChannel = MidiManager.Instance.GetLastMidiChannel(false);
			if (currentChannel == -1)
			{
				return;
			}
			
			int id = MidiManager.Instance.AddMidiSignal(currentChannel, this.textBoxSignalDescription.Text);
			// The new signal is added straight to the source list instead of rebuilding all three
			// lists.
			listBoxSource.Items.Add(SignalManager.Instance.GetSignal(id));
		}

		/// <summary>
		/// Wired in the constructor alongside ListBoxSourceSelectedIndexChanged; copies the
		/// selected signal's description into the box used by rename and create.
		/// </summary>
		void UpdateDescriptionTextBox(object sender, EventArgs e)
		{
			Signal source = (Signal)listBoxSource.SelectedItem;
			if (source != null)
			{
				this.textBoxSignalDescription.Text = source.Description;
			}
		}

		void ButtonCreateConstantClick(object sender, EventArgs e)
		{
			float value  = ReadTextBoxFloat(textBoxConstantValue);
			if (float.IsNaN(value))
			{
				System.Windows.Forms.MessageBox.Show("Invalid constant value.");
				return;
			}
			
			// The constant takes its description from the same box used for renaming, so the text
			// currently there becomes its label.
			Signal constant = new ConstantSignal(this.textBoxSignalDescription.Text, value);
			SignalManager.Instance.AddSource(constant);
			UpdateSignalsAndTargets();
		}

		/// <summary>
		/// All three parameters must parse before anything changes; the selected signal's Transform
		/// is then replaced with a new LinearTransform built from them.
		/// </summary>
		void ButtonApplyTransformationClick(object sender, EventArgs e)
		{
			float scale = ReadTextBoxFloat(textBoxScale);
			float valueOffset = ReadTextBoxFloat(textBoxValueOffset);
			float timeOffset = ReadTextBoxFloat(textBoxTimeOffset);

			if (float.IsNaN(scale) || float.IsNaN(valueOffset) || float.IsNaN(timeOffset))
			{
				System.Windows.Forms.MessageBox.Show("Invalid transformation parameters.");
				return;
			}
			
			Signal selectedSignal = ((Signal)listBoxSource.SelectedItem);
			if (selectedSignal == null)
			{
				System.Windows.Forms.MessageBox.Show("You must select a signal to which the transformation is applied.");
				return;
			}
			
			selectedSignal.Transform = new LinearTransform(scale, valueOffset, timeOffset);
		}
		
		/// <summary>
		/// Returns NaN instead of throwing, and every caller tests for it. Format errors, such as
		/// an empty box, stay silent; other conversion errors, such as overflow, are also logged to
		/// the console.
		/// </summary>
		private float ReadTextBoxFloat(TextBox textBox)
		{
			try
			{
				return Convert.ToSingle(textBox.Text);
			}
			catch (Exception e)
			{
				if (!(e is FormatException))
				{
					Console.WriteLine("Error parsing text box");
					Console.WriteLine(e.Message);
				}
			}
			return float.NaN;
		}

		void ButtonDeleteClick(object sender, EventArgs e)
		{
			if (listBoxSource.SelectedItem == null)
			{
				System.Windows.Forms.MessageBox.Show("You must select a signal.");
				return;
			}
			
			Signal signal = (Signal)listBoxSource.SelectedItem;
			// Signals are identified by the integer Name; target links refer to this id, not to
			// the description.
			int deleteId = signal.Name;
			
			// Every target linked to the signal is reset before the signal is deleted, so no
			// target keeps the removed id.
			foreach (SignalTarget target in SignalManager.Instance.GetTargets())
			{
				if (target.TargetSignalName == deleteId)
				{
					target.Reset();
				}
			}
			
			SignalManager.Instance.DeleteSignal(deleteId);
			UpdateSignalsAndTargets();
		}

		/// <summary>
		/// Fills the constant-value and transformation boxes from the selected signal; boxes whose
		/// data the signal lacks keep their old text.
		/// </summary>
		void ListBoxSourceSelectedIndexChanged(object sender, EventArgs e)
		{
			Signal source = (Signal)listBoxSource.SelectedItem;
			if (source == null)
			{
				return;
			}
			
			LinearTransform transform = (LinearTransform)source.Transform;
			
			if (source is ConstantSignal)
			{
				ConstantSignal constant = (ConstantSignal)source;
				this.textBoxConstantValue.Text = constant.SignalValue.ToString();
			}
			
			if (transform != null)
			{
				this.textBoxScale.Text = transform.Scale.ToString();
				this.textBoxValueOffset.Text = transform.ValueOffset.ToString();
				this.textBoxTimeOffset.Text = transform.TimeOffset.ToString();
			}
		}

		void ButtonAddRecordingSourceClick(object sender, EventArgs e)
		{
			Signal selected = (Signal)listBoxSource.SelectedItem;
			// The type test also rejects an empty selection, since null is not a DataSourceSignal.
			if (!(selected is DataSourceSignal))
			{
				System.Windows.Forms.MessageBox.Show("You must select a data source signal. Only data source signals can be recorded.");
				return;
			}
			
			DataSourceSignal sourceSignal = ((DataSourceSignal)selected);
			
			Signal recordingSignal = recorder.CreateSignalForRecording(sourceSignal);
			listBoxRecordingSources.Items.Add(recordingSignal);
			// The label changes because StartPlaying records whenever this list is not empty.
			buttonPlay.Text = "Start recording";
			buttonPlay.Update();
			UpdateSignalsAndTargets();
		}
		
		void ButtonRenameClick(object sender, EventArgs e)
		{
			Signal selected = (Signal)listBoxSource.SelectedItem;
			if (selected == null)
			{
				return;
			}

			selected.Description = this.textBoxSignalDescription.Text;
			UpdateSignalsAndTargets();
			// The recording list is refreshed too, so a renamed signal queued for recording shows
			// its new description there.
			UpdateRecordingSources();
		}

		/// <summary>
		/// Wired to FormClosing in InitializeComponent; runs alongside the Closing handler
		/// registered in the constructor.
		/// </summary>
		void SignalEditorFormFormClosing(object sender, FormClosingEventArgs e)
		{
			_player.StopPlaying();
		}

		/// <summary>
		/// Round-trips the composition through the temporary file to get a freshly deserialized
		/// instance. The old instance is disposed only after it has been saved.
		/// </summary>
		void ButtonReloadClick(object sender, EventArgs e)
		{
			// Read before disposal, then copied onto the reloaded composition, so the current
			// aspect carries over to the new instance.
			float screenAspect = this._demo.ScreenAspect;
			this.SaveComposition(_demo, DemoComposition.demoTemporaryFilename);
			_demo.Dispose();
			
			_demo = LoadComposition(false, DemoComposition.demoTemporaryFilename);
			_demo.ScreenAspect = screenAspect;
			UpdateSignalsAndTargets();
		}

		void ButtonCloneSignalClick(object sender, EventArgs e)
		{
			Signal source = (Signal)listBoxSource.SelectedItem;
			if (source == null)
			{
				return;
			}
			if (!(source is SampledSignal))
			{
				System.Windows.Forms.MessageBox.Show("Only sampled signals can be cloned.");
				return;
			}
			
			SampledSignal original = (SampledSignal)source;
			// The clone is built with the SampledSignal constructor that takes the original, then
			// registered with SignalManager as a separate source.
			SampledSignal clone = new SampledSignal(original);
			
			clone.Description = "Clone of " + source.Description;
			SignalManager.Instance.AddSource(clone);
			UpdateSignalsAndTargets();
		}

		/// <summary>
		/// Disposes the designer component container, if any, before the base form cleans up its
		/// controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and positions every control and wires the click, selection and FormClosing
		/// handlers; the constructor calls it before attaching the remaining event handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.buttonLinkSignal = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.listBoxSignalTarget = new System.Windows.Forms.ListBox();
			this.listBoxSource = new System.Windows.Forms.ListBox();
			this.label7 = new System.Windows.Forms.Label();
			this.listBoxLinked = new System.Windows.Forms.ListBox();
			this.label11 = new System.Windows.Forms.Label();
			this.buttonRename = new System.Windows.Forms.Button();
			this.textBoxSignalDescription = new System.Windows.Forms.TextBox();
			this.editorMenuStrip = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.screenSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.buttonAddRecordingSource = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.listBoxRecordingSources = new System.Windows.Forms.ListBox();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.buttonApplyTransformation = new System.Windows.Forms.Button();
			this.textBoxValueOffset = new System.Windows.Forms.TextBox();
			this.textBoxTimeOffset = new System.Windows.Forms.TextBox();
			this.textBoxScale = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.buttonPlay = new System.Windows.Forms.Button();
			this.buttonCreateMidi = new System.Windows.Forms.Button();
			this.buttonCreateConstant = new System.Windows.Forms.Button();
			this.label9 = new System.Windows.Forms.Label();
			this.textBoxConstantValue = new System.Windows.Forms.TextBox();
			this.labelCurrentChannel = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.buttonCloneSignal = new System.Windows.Forms.Button();
			this.textBoxSignalTime = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.labelSignalValue = new System.Windows.Forms.Label();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.label10 = new System.Windows.Forms.Label();
			this.textBoxPeriodLength = new System.Windows.Forms.TextBox();
			this.checkBoxPeriodic = new System.Windows.Forms.CheckBox();
			this.label13 = new System.Windows.Forms.Label();
			this.textBoxStartTime = new System.Windows.Forms.TextBox();
			this.buttonReload = new System.Windows.Forms.Button();
			this.label12 = new System.Windows.Forms.Label();
			this.textBoxSamplingFrequency = new System.Windows.Forms.TextBox();
			this.groupBox2.SuspendLayout();
			this.editorMenuStrip.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.buttonDelete);
			this.groupBox2.Controls.Add(this.buttonLinkSignal);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.listBoxSignalTarget);
			this.groupBox2.Controls.Add(this.listBoxSource);
			this.groupBox2.Location = new System.Drawing.Point(12, 27);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(604, 438);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Signals and targets";
			// 
			// buttonDelete
			// 
			this.buttonDelete.Location = new System.Drawing.Point(143, 19);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(63, 23);
			this.buttonDelete.TabIndex = 9;
			this.buttonDelete.Text = "Delete";
			this.buttonDelete.UseVisualStyleBackColor = true;
			this.buttonDelete.Click += new System.EventHandler(this.ButtonDeleteClick);
			// 
			// buttonLinkSignal
			// 
			this.buttonLinkSignal.Location = new System.Drawing.Point(322, 19);
			this.buttonLinkSignal.Name = "buttonLinkSignal";
			this.buttonLinkSignal.Size = new System.Drawing.Size(90, 23);
			this.buttonLinkSignal.TabIndex = 6;
			this.buttonLinkSignal.Text = "Link selected";
			this.buttonLinkSignal.UseVisualStyleBackColor = true;
			this.buttonLinkSignal.Click += new System.EventHandler(this.ButtonLinkSignalClick);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(212, 22);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(200, 23);
			this.label2.TabIndex = 5;
			this.label2.Text = "Targets:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(58, 23);
			this.label1.TabIndex = 4;
			this.label1.Text = "Sources:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// listBoxSignalTarget
			// 
			this.listBoxSignalTarget.FormattingEnabled = true;
			this.listBoxSignalTarget.Location = new System.Drawing.Point(316, 48);
			this.listBoxSignalTarget.Name = "listBoxSignalTarget";
			this.listBoxSignalTarget.Size = new System.Drawing.Size(282, 381);
			this.listBoxSignalTarget.TabIndex = 3;
			// 
			// listBoxSource
			// 
			this.listBoxSource.FormattingEnabled = true;
			this.listBoxSource.Location = new System.Drawing.Point(6, 48);
			this.listBoxSource.Name = "listBoxSource";
			this.listBoxSource.Size = new System.Drawing.Size(304, 381);
			this.listBoxSource.TabIndex = 2;
			this.listBoxSource.SelectedIndexChanged += new System.EventHandler(this.ListBoxSourceSelectedIndexChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(474, 513);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(100, 23);
			this.label7.TabIndex = 8;
			this.label7.Text = "Linked pairs:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// listBoxLinked
			// 
			this.listBoxLinked.FormattingEnabled = true;
			this.listBoxLinked.Location = new System.Drawing.Point(12, 471);
			this.listBoxLinked.Name = "listBoxLinked";
			this.listBoxLinked.Size = new System.Drawing.Size(456, 199);
			this.listBoxLinked.TabIndex = 7;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(6, 25);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(100, 18);
			this.label11.TabIndex = 16;
			this.label11.Text = "Description:";
			// 
			// buttonRename
			// 
			this.buttonRename.Location = new System.Drawing.Point(6, 44);
			this.buttonRename.Name = "buttonRename";
			this.buttonRename.Size = new System.Drawing.Size(75, 23);
			this.buttonRename.TabIndex = 7;
			this.buttonRename.Text = "Rename";
			this.buttonRename.UseVisualStyleBackColor = true;
			this.buttonRename.Click += new System.EventHandler(this.ButtonRenameClick);
			// 
			// textBoxSignalDescription
			// 
			this.textBoxSignalDescription.Location = new System.Drawing.Point(87, 46);
			this.textBoxSignalDescription.Name = "textBoxSignalDescription";
			this.textBoxSignalDescription.Size = new System.Drawing.Size(207, 20);
			this.textBoxSignalDescription.TabIndex = 15;
			// 
			// editorMenuStrip
			// 
			this.editorMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.fileToolStripMenuItem});
			this.editorMenuStrip.Location = new System.Drawing.Point(0, 0);
			this.editorMenuStrip.Name = "editorMenuStrip";
			this.editorMenuStrip.Size = new System.Drawing.Size(937, 24);
			this.editorMenuStrip.TabIndex = 2;
			this.editorMenuStrip.Text = "Signal Editor Menu";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.openToolStripMenuItem,
									this.saveToolStripMenuItem,
									this.saveAsToolStripMenuItem,
									this.screenSettingsToolStripMenuItem,
									this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
			this.fileToolStripMenuItem.Text = "File";
			// 
			// openToolStripMenuItem
			// 
			this.openToolStripMenuItem.Name = "openToolStripMenuItem";
			this.openToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.openToolStripMenuItem.Text = "Open";
			this.openToolStripMenuItem.Click += new System.EventHandler(this.OpenToolStripMenuItemClick);
			// 
			// saveToolStripMenuItem
			// 
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.saveToolStripMenuItem.Text = "Save";
			this.saveToolStripMenuItem.Click += new System.EventHandler(this.SaveToolStripMenuItemClick);
			// 
			// saveAsToolStripMenuItem
			// 
			this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
			this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.saveAsToolStripMenuItem.Text = "Save as";
			this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.SaveAsToolStripMenuItemClick);
			// 
			// screenSettingsToolStripMenuItem
			// 
			this.screenSettingsToolStripMenuItem.Name = "screenSettingsToolStripMenuItem";
			this.screenSettingsToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.screenSettingsToolStripMenuItem.Text = "Screen settings...";
			this.screenSettingsToolStripMenuItem.Click += new System.EventHandler(this.ScreenSettingsToolStripMenuItemClick);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.exitToolStripMenuItem.Text = "Exit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItemClick);
			// 
			// buttonAddRecordingSource
			// 
			this.buttonAddRecordingSource.Location = new System.Drawing.Point(125, 22);
			this.buttonAddRecordingSource.Name = "buttonAddRecordingSource";
			this.buttonAddRecordingSource.Size = new System.Drawing.Size(95, 23);
			this.buttonAddRecordingSource.TabIndex = 8;
			this.buttonAddRecordingSource.Text = "Add";
			this.buttonAddRecordingSource.UseVisualStyleBackColor = true;
			this.buttonAddRecordingSource.Click += new System.EventHandler(this.ButtonAddRecordingSourceClick);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.textBoxSamplingFrequency);
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.listBoxRecordingSources);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.buttonAddRecordingSource);
			this.groupBox1.Location = new System.Drawing.Point(622, 267);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(300, 161);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Recording";
			// 
			// listBoxRecordingSources
			// 
			this.listBoxRecordingSources.FormattingEnabled = true;
			this.listBoxRecordingSources.Location = new System.Drawing.Point(6, 48);
			this.listBoxRecordingSources.Name = "listBoxRecordingSources";
			this.listBoxRecordingSources.Size = new System.Drawing.Size(288, 82);
			this.listBoxRecordingSources.TabIndex = 11;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(6, 22);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(113, 23);
			this.label3.TabIndex = 10;
			this.label3.Text = "Recording sources:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.buttonApplyTransformation);
			this.groupBox3.Controls.Add(this.textBoxValueOffset);
			this.groupBox3.Controls.Add(this.textBoxTimeOffset);
			this.groupBox3.Controls.Add(this.textBoxScale);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.Location = new System.Drawing.Point(622, 141);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(300, 120);
			this.groupBox3.TabIndex = 4;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Transformation";
			// 
			// buttonApplyTransformation
			// 
			this.buttonApplyTransformation.Location = new System.Drawing.Point(106, 89);
			this.buttonApplyTransformation.Name = "buttonApplyTransformation";
			this.buttonApplyTransformation.Size = new System.Drawing.Size(110, 23);
			this.buttonApplyTransformation.TabIndex = 6;
			this.buttonApplyTransformation.Text = "Apply to selected";
			this.buttonApplyTransformation.UseVisualStyleBackColor = true;
			this.buttonApplyTransformation.Click += new System.EventHandler(this.ButtonApplyTransformationClick);
			// 
			// textBoxValueOffset
			// 
			this.textBoxValueOffset.Location = new System.Drawing.Point(106, 40);
			this.textBoxValueOffset.Name = "textBoxValueOffset";
			this.textBoxValueOffset.Size = new System.Drawing.Size(100, 20);
			this.textBoxValueOffset.TabIndex = 5;
			// 
			// textBoxTimeOffset
			// 
			this.textBoxTimeOffset.Location = new System.Drawing.Point(106, 63);
			this.textBoxTimeOffset.Name = "textBoxTimeOffset";
			this.textBoxTimeOffset.Size = new System.Drawing.Size(100, 20);
			this.textBoxTimeOffset.TabIndex = 4;
			// 
			// textBoxScale
			// 
			this.textBoxScale.Location = new System.Drawing.Point(106, 16);
			this.textBoxScale.Name = "textBoxScale";
			this.textBoxScale.Size = new System.Drawing.Size(100, 20);
			this.textBoxScale.TabIndex = 3;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(6, 38);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(100, 23);
			this.label6.TabIndex = 2;
			this.label6.Text = "Value offset";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(6, 61);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(100, 23);
			this.label5.TabIndex = 1;
			this.label5.Text = "Time offset";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(6, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 23);
			this.label4.TabIndex = 0;
			this.label4.Text = "Scale";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonPlay
			// 
			this.buttonPlay.Location = new System.Drawing.Point(474, 561);
			this.buttonPlay.Name = "buttonPlay";
			this.buttonPlay.Size = new System.Drawing.Size(142, 105);
			this.buttonPlay.TabIndex = 5;
			this.buttonPlay.Text = "Play demo";
			this.buttonPlay.UseVisualStyleBackColor = true;
			this.buttonPlay.Click += new System.EventHandler(this.ButtonPlayClick);
			// 
			// buttonCreateMidi
			// 
			this.buttonCreateMidi.Location = new System.Drawing.Point(6, 42);
			this.buttonCreateMidi.Name = "buttonCreateMidi";
			this.buttonCreateMidi.Size = new System.Drawing.Size(76, 23);
			this.buttonCreateMidi.TabIndex = 9;
			this.buttonCreateMidi.Text = "Midi channel";
			this.buttonCreateMidi.UseVisualStyleBackColor = true;
			this.buttonCreateMidi.Click += new System.EventHandler(this.ButtonCreateMidiClick);
			// 
			// buttonCreateConstant
			// 
			this.buttonCreateConstant.Location = new System.Drawing.Point(125, 42);
			this.buttonCreateConstant.Name = "buttonCreateConstant";
			this.buttonCreateConstant.Size = new System.Drawing.Size(75, 23);
			this.buttonCreateConstant.TabIndex = 10;
			this.buttonCreateConstant.Text = "Constant";
			this.buttonCreateConstant.UseVisualStyleBackColor = true;
			this.buttonCreateConstant.Click += new System.EventHandler(this.ButtonCreateConstantClick);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(125, 69);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(100, 23);
			this.label9.TabIndex = 12;
			this.label9.Text = "Constant value:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxConstantValue
			// 
			this.textBoxConstantValue.Location = new System.Drawing.Point(215, 71);
			this.textBoxConstantValue.Name = "textBoxConstantValue";
			this.textBoxConstantValue.Size = new System.Drawing.Size(64, 20);
			this.textBoxConstantValue.TabIndex = 13;
			this.textBoxConstantValue.Tag = "d";
			// 
			// labelCurrentChannel
			// 
			this.labelCurrentChannel.Location = new System.Drawing.Point(6, 72);
			this.labelCurrentChannel.Name = "labelCurrentChannel";
			this.labelCurrentChannel.Size = new System.Drawing.Size(116, 23);
			this.labelCurrentChannel.TabIndex = 14;
			this.labelCurrentChannel.Text = "Current channel:";
			this.labelCurrentChannel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.buttonCloneSignal);
			this.groupBox4.Controls.Add(this.labelCurrentChannel);
			this.groupBox4.Controls.Add(this.buttonCreateMidi);
			this.groupBox4.Controls.Add(this.textBoxConstantValue);
			this.groupBox4.Controls.Add(this.buttonCreateConstant);
			this.groupBox4.Controls.Add(this.label9);
			this.groupBox4.Location = new System.Drawing.Point(622, 27);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(300, 108);
			this.groupBox4.TabIndex = 6;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Create signal";
			// 
			// buttonCloneSignal
			// 
			this.buttonCloneSignal.Location = new System.Drawing.Point(125, 13);
			this.buttonCloneSignal.Name = "buttonCloneSignal";
			this.buttonCloneSignal.Size = new System.Drawing.Size(75, 23);
			this.buttonCloneSignal.TabIndex = 15;
			this.buttonCloneSignal.Text = "Clone";
			this.buttonCloneSignal.UseVisualStyleBackColor = true;
			this.buttonCloneSignal.Click += new System.EventHandler(this.ButtonCloneSignalClick);
			// 
			// textBoxSignalTime
			// 
			this.textBoxSignalTime.Location = new System.Drawing.Point(182, 105);
			this.textBoxSignalTime.Name = "textBoxSignalTime";
			this.textBoxSignalTime.Size = new System.Drawing.Size(100, 20);
			this.textBoxSignalTime.TabIndex = 7;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(130, 108);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(46, 23);
			this.label8.TabIndex = 9;
			this.label8.Text = "Time:";
			// 
			// labelSignalValue
			// 
			this.labelSignalValue.Location = new System.Drawing.Point(6, 105);
			this.labelSignalValue.Name = "labelSignalValue";
			this.labelSignalValue.Size = new System.Drawing.Size(84, 23);
			this.labelSignalValue.TabIndex = 10;
			this.labelSignalValue.Text = "Value:";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.label10);
			this.groupBox5.Controls.Add(this.label8);
			this.groupBox5.Controls.Add(this.textBoxSignalTime);
			this.groupBox5.Controls.Add(this.labelSignalValue);
			this.groupBox5.Controls.Add(this.textBoxPeriodLength);
			this.groupBox5.Controls.Add(this.checkBoxPeriodic);
			this.groupBox5.Controls.Add(this.label11);
			this.groupBox5.Controls.Add(this.buttonRename);
			this.groupBox5.Controls.Add(this.textBoxSignalDescription);
			this.groupBox5.Location = new System.Drawing.Point(622, 471);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(300, 136);
			this.groupBox5.TabIndex = 11;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Signal properties";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(91, 79);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(85, 23);
			this.label10.TabIndex = 19;
			this.label10.Text = "Period length:";
			// 
			// textBoxPeriodLength
			// 
			this.textBoxPeriodLength.Location = new System.Drawing.Point(182, 78);
			this.textBoxPeriodLength.Name = "textBoxPeriodLength";
			this.textBoxPeriodLength.Size = new System.Drawing.Size(100, 20);
			this.textBoxPeriodLength.TabIndex = 18;
			// 
			// checkBoxPeriodic
			// 
			this.checkBoxPeriodic.Location = new System.Drawing.Point(6, 78);
			this.checkBoxPeriodic.Name = "checkBoxPeriodic";
			this.checkBoxPeriodic.Size = new System.Drawing.Size(75, 24);
			this.checkBoxPeriodic.TabIndex = 17;
			this.checkBoxPeriodic.Text = "Periodic";
			this.checkBoxPeriodic.UseVisualStyleBackColor = true;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(646, 649);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(76, 23);
			this.label13.TabIndex = 2;
			this.label13.Text = "Start time:";
			// 
			// textBoxStartTime
			// 
			this.textBoxStartTime.Location = new System.Drawing.Point(716, 646);
			this.textBoxStartTime.Name = "textBoxStartTime";
			this.textBoxStartTime.Size = new System.Drawing.Size(131, 20);
			this.textBoxStartTime.TabIndex = 4;
			// 
			// buttonReload
			// 
			this.buttonReload.Location = new System.Drawing.Point(856, 644);
			this.buttonReload.Name = "buttonReload";
			this.buttonReload.Size = new System.Drawing.Size(75, 23);
			this.buttonReload.TabIndex = 13;
			this.buttonReload.Text = "Reload";
			this.buttonReload.UseVisualStyleBackColor = true;
			this.buttonReload.Click += new System.EventHandler(this.ButtonReloadClick);
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(31, 138);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(69, 20);
			this.label12.TabIndex = 12;
			this.label12.Text = "Frequency:";
			// 
			// textBoxSamplingFrequency
			// 
			this.textBoxSamplingFrequency.Location = new System.Drawing.Point(106, 135);
			this.textBoxSamplingFrequency.Name = "textBoxSamplingFrequency";
			this.textBoxSamplingFrequency.Size = new System.Drawing.Size(100, 20);
			this.textBoxSamplingFrequency.TabIndex = 13;
			// 
			// SignalEditorForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(937, 678);
			this.Controls.Add(this.buttonReload);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.textBoxStartTime);
			this.Controls.Add(this.listBoxLinked);
			this.Controls.Add(this.groupBox5);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.buttonPlay);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.editorMenuStrip);
			this.Location = new System.Drawing.Point(600, 0);
			this.Name = "SignalEditorForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Signal Editor";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SignalEditorFormFormClosing);
			this.groupBox2.ResumeLayout(false);
			this.editorMenuStrip.ResumeLayout(false);
			this.editorMenuStrip.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
