using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace Quarovan.Controls
{
	/// <summary>
	/// MessageBoxEx, a flexible replacement for MessageBox.
	/// </summary>
	/// <remarks>MessageBoxEx is meant to be a "drop in" replacement for the standard
	/// MessageBox by offering more flexible format possibilties. 
	/// <para>The following non-standard properties can be set by the MessageBoxExtras class:
	/// <list type="table">
	/// <listheader>
	/// <term>Parameter</term>
	/// <description>Description</description>
	/// </listheader>
	/// <item>
	/// <term>BackColor</term>
	/// <description>The background colour of the box</description>
	/// </item>
	/// <item>
	/// <term>Font</term>
	/// <description>The font used to display the text</description>
	/// </item>
	/// <item>
	/// <term>ForeColor</term>
	/// <description>The colour of the text</description>
	/// </item>
	/// <item>
	/// <term>Icon</term>
	/// <description>An icon in a form other than those available from the standard MessageBox icons</description>
	/// </item>
	/// <item>
	/// <term>Opacity</term>
	/// <description>The opacity of the box. This value ranges from 0.0 to 1.0.</description>
	/// </item>
	/// </list>
	/// </para><para>
	/// The MessageBoxEx has a fixed format. There are two major non-standard
	/// features. First, instead of a "dedicated" icon depending on the message type, any icon
	/// (<see cref="System.Drawing.Icon"/>) can be chosen. Next to this, an optional CheckBox
	/// (<see cref="System.Windows.Forms.CheckBox"/>) is provided. By checking the CheckBox
	/// the user indicates that future messages of the same type should be treated the same
	/// as the current message. 
	/// <para>
	/// Also optional is a ProgressBar (<see cref="System.Windows.Forms.ProgressBar"/>). When this
	/// is displayed, the dialog will close automatically when the ProgressBar runs out.
	/// The answer of the default button is assumed when the dialog closes
	/// automatically due to the ProgressBar.
	/// </para>
	/// <para>
	/// The optional help button opens the given helpfile. When no helpfile is given or the file
	/// does not exist, pressing the help button has no effect.
	/// </para>
	/// </remarks>
	/// <example>
	/// <code>
	/// MessageBoxEx.Show("This is a test.", "Test Prompt",
	///                   MessageBoxButtons.AbortRetryIgnore,
	///                   MessageBoxIcon.Exclamation,
	///                   MessageBoxDefaultButton.Button1, 0);
	/// </code>
	/// </example>
	public static class MessageBoxEx
	{
		/// <summary>
		/// Created lazily by the ResourceManager property; stays null until first read.
		/// </summary>
		private static ResourceManager resourceMan;

		/// <summary>
		/// Set only when the extras carry a progress bar, and read by timer_Tick on each tick.
		/// </summary>
		private static ProgressBar _progress = null;
		/// <summary>
		/// Holds the result of the most recent Show call. All fields here are static and describe
		/// the one shared form, so only one box can be built and shown at a time.
		/// </summary>
		private static DialogResult answer = DialogResult.OK;
		/// <summary>
		/// The FormClosing and Activated handlers are added to msgForm once. The form object is
		/// reused across calls, so adding them on every call would make each handler fire more than
		/// once.
		/// </summary>
		private static bool attachHandlers = true;
		/// <summary>
		/// Set by a button click. formClosing uses it to tell a button press apart from closing by
		/// the title bar, Alt+F4 or the timer.
		/// </summary>
		private static bool buttonPressed = false;
		/// <summary>
		/// Help settings are stored here by initializeComponent so button_Click can pass them to
		/// showHelp later, when the Help button is pressed.
		/// </summary>
		private static HelpNavigator _helpNavigator = HelpNavigator.TableOfContents;
		private static string _helpFilePath = null;
		private static string _helpKeyWord = null;
		private static object _helpParam = null;
		/// <summary>
		/// Kept after initializeComponent remaps it so that it never points at the Help button or
		/// past the last button.
		/// </summary>
		private static MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1;
		/// <summary>
		/// Guards both the lazy ResourceManager creation and the one-time attachment of the form
		/// handlers.
		/// </summary>
		private static object lockObject = new object();
		/// <summary>
		/// A single form instance serves every Show call. formClosing strips its controls on close,
		/// and initializeComponent adds fresh ones on the next call.
		/// </summary>
		private static Form msgForm = new Form();
		private static PictureBox iconBox;
		private static Label labelText;
		/// <summary>
		/// Number of buttons on the current form, the Help button included. formActivated and
		/// formClosing rely on it.
		/// </summary>
		private static int nrButtons = 0;
		/// <summary>
		/// Set by timer_Tick when the progress bar has run down. It lets formClosing accept a close
		/// that no button caused.
		/// </summary>
		private static bool timedOut = false;
		/// <summary>
		/// Buttons of the current form in display order. Index 0 matches
		/// MessageBoxDefaultButton.Button1, index 1 Button2, index 2 Button3.
		/// </summary>
		private static Button[] formButtons = null;

		/// <summary>
		/// Created per call only when a progress bar is given, and disposed in formClosing.
		/// </summary>
		private static System.Threading.Timer timer = null;
		/// <summary>
		/// Both the tick period in milliseconds and the amount taken off the progress bar value on
		/// each tick. The bar's Maximum therefore reads as a run time in milliseconds.
		/// </summary>
		private const int timerInterval = 200;

		/// <summary>
		/// Matches the TimerCallback signature so timer_Tick can hand itself to BeginInvoke and
		/// rerun on the UI thread.
		/// </summary>
		private delegate void timerTickCallback(Object state);

		/// <summary>Returns the cached ResourceManager instance used by this class.</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				// The lock makes sure that threads reading this at the same time end up sharing
				// one instance.
				lock (lockObject)
				{
					if (object.ReferenceEquals(resourceMan, null))
					{
						ResourceManager temp = new ResourceManager("Quarovan.Controls.MessageBoxEx", typeof (MessageBoxEx).Assembly);
						resourceMan = temp;
					}
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// Displays a message window that presents a message (mandatory) and can have
		/// - Controls: OK button
		/// - Icon: no icon
		/// - Title: empty title
		/// - No extras: All MessageBoxEx extra's are left unused
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(string text)
		{
			// Every overload clears Parent first so the shared form stays a top-level window that
			// ShowDialog can show modally.
			msgForm.Parent = null;
			initializeComponent(text, null,
								MessageBoxButtons.OK, MessageBoxIcon.None,
								MessageBoxDefaultButton.Button1, false,
								HelpNavigator.TableOfContents, null, null,
								null, null);
			// ShowDialog returns the DialogResult set by button_Click, or the one set in
			// formClosing on a timeout or an allowed close.
			answer = msgForm.ShowDialog();
			return answer;
		}

		/// <summary>
		/// Displays a message window - owned by a certain window - that presents a message (mandatory) and can have
		/// - Controls: OK button
		/// - Icon: no icon
		/// - Title: empty title
		/// - No extras: All MessageBoxEx extra's are left unused
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="owner">An implementation of <see cref="IWin32Window"/> that will own the message box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(IWin32Window owner, string text)
		{
			msgForm.Parent = null;
			initializeComponent(text, null,
								MessageBoxButtons.OK, MessageBoxIcon.None,
								MessageBoxDefaultButton.Button1, false,
								HelpNavigator.TableOfContents, null, null,
								null, null);
			answer = msgForm.ShowDialog(owner);
			return answer;
		}

		/// <summary>
		/// Displays a message window that presents a message (mandatory) and a title (optional) and can have
		/// - Controls: OK button
		/// - Icon: no icon
		/// - Extras: All MessageBoxEx extra's are left unused
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(string text, string caption)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								MessageBoxButtons.OK, MessageBoxIcon.None,
								MessageBoxDefaultButton.Button1, false,
								HelpNavigator.TableOfContents, null, null,
								null, null);
			answer = msgForm.ShowDialog();
			return answer;
		}

		/// <summary>
		/// Displays a message window - owned by a certain window - that presents a message (mandatory) and a title (optional)
		/// and can have
		/// - Controls: OK button
		/// - Icon: no icon
		/// - Extras: All MessageBoxEx extra's are left unused
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="owner">An implementation of <see cref="IWin32Window"/> that will own the message box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(IWin32Window owner, string text, string caption)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								MessageBoxButtons.OK, MessageBoxIcon.None,
								MessageBoxDefaultButton.Button1, false,
								HelpNavigator.TableOfContents, null, null,
								null, null);
			answer = msgForm.ShowDialog(owner);
			return answer;
		}

		/// <summary>
		/// Displays a message window that presents a message (mandatory) and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: no icon
		/// - Extras: All MessageBoxEx extra's are left unused
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, MessageBoxIcon.None,
								MessageBoxDefaultButton.Button1, false,
								HelpNavigator.TableOfContents, null, null,
								null, null);
			answer = msgForm.ShowDialog();
			return answer;
		}

		/// <summary>
		/// Displays a message window - owned by a certain window - that presents a message (mandatory) and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: no icon
		/// - Extras: All MessageBoxEx extra's are left unused
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="owner">An implementation of <see cref="IWin32Window"/> that will own the message box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, MessageBoxIcon.None,
								MessageBoxDefaultButton.Button1, false,
								HelpNavigator.TableOfContents, null, null,
								null, null);
			answer = msgForm.ShowDialog(owner);
			return answer;
		}

		/// <summary>
		/// Displays a message window that presents a message (mandatory) and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - Extras: All MessageBoxEx extra's are left unused
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								MessageBoxDefaultButton.Button1, false,
								HelpNavigator.TableOfContents, null, null,
								null, null);
			answer = msgForm.ShowDialog();
			return answer;
		}

		/// <summary>
		/// Displays a message window - owned by a certain window - that presents a message (mandatory)
		/// and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - Extras: All MessageBoxEx extra's are left unused
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="owner">An implementation of <see cref="IWin32Window"/> that will own the message box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								MessageBoxDefaultButton.Button1, false,
								HelpNavigator.TableOfContents, null, null,
								null, null);
			answer = msgForm.ShowDialog(owner);
			return answer;
		}

		/// <summary>
		/// Displays a message window that presents a message (mandatory) and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, false,
								HelpNavigator.TableOfContents, null, null,
								null, null);
			answer = msgForm.ShowDialog();
			return answer;
		}

		/// <summary>
		/// Displays a message window - owned by a certain window - that presents a message (mandatory)
		/// and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="owner">An implementation of <see cref="IWin32Window"/> that will own the message box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, false,
								HelpNavigator.TableOfContents, null, null,
								null, null);
			answer = msgForm.ShowDialog(owner);
			return answer;
		}

		/// <summary>
		/// Displays a message window that presents a message (mandatory) and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// - Extras: All MessageBoxEx extra's are left unused
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="options">One of the <see cref="MessageBoxOptions"/> values that specifies which display and
		/// association options will be used for the message box.</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, false,
								HelpNavigator.TableOfContents, null, null,
								null, null);
			answer = msgForm.ShowDialog();
			return answer;
		}

		/// <summary>
		/// Displays a message window - owned by a certain window - that presents a message (mandatory)
		/// and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// - Extras: All MessageBoxEx extra's are left unused
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="owner">An implementation of <see cref="IWin32Window"/> that will own the message box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="options">One of the <see cref="MessageBoxOptions"/> values that specifies which display and
		/// association options will be used for the message box.</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, false,
								HelpNavigator.TableOfContents, null, null,
								null, null);
			answer = msgForm.ShowDialog(owner);
			return answer;
		}

		/// <summary>
		/// Displays a message window that presents a message (mandatory) and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// - Extras: All MessageBoxEx extra's are left unused
		/// - Help button: an optional help button determined by the displayHelpButton parameter
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="options">One of the <see cref="MessageBoxOptions"/> values that specifies which display and
		/// association options will be used for the message box.</param>
		/// <param name="displayHelpButton">Flag that determines whether a help button must be added to the message box
		/// buttons</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, bool displayHelpButton)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, displayHelpButton,
								HelpNavigator.TableOfContents, null, null,
								null, null);
			answer = msgForm.ShowDialog();
			return answer;
		}

		/// <summary>
		/// Displays a message window that presents a message (mandatory) and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// - Extras: All MessageBoxEx extra's are left unused
		/// - Help button: a help button
		/// - Help file: a provided help file path which will trigger the presence of a help button
		/// - Help navigator: <c>HelpNavigator.TableOfContents</c>
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="options">One of the <see cref="MessageBoxOptions"/> values that specifies which display and
		/// association options will be used for the message box.</param>
		/// <param name="helpFilePath">A string containing the path to the file that provides help for the message box</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, string helpFilePath)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, true,
								HelpNavigator.TableOfContents, helpFilePath, null,
								null, null);
			answer = msgForm.ShowDialog();
			return answer;
		}

		/// <summary>
		/// Displays a message window - owned by a certain window - that presents a message (mandatory)
		/// and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// - Extras: All MessageBoxEx extra's are left unused
		/// - Help button: a help button
		/// - Help file: a provided help file path which will trigger the presence of a help button
		/// - Help navigator: <c>HelpNavigator.TableOfContents</c>
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="owner">An implementation of <see cref="IWin32Window"/> that will own the message box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="options">One of the <see cref="MessageBoxOptions"/> values that specifies which display and
		/// association options will be used for the message box.</param>
		/// <param name="helpFilePath">A string containing the path to the file that provides help for the message box</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, string helpFilePath)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, true,
								HelpNavigator.TableOfContents, helpFilePath, null,
								null, null);
			answer = msgForm.ShowDialog(owner);
			return answer;
		}

		/// <summary>
		/// Displays a message window that presents a message (mandatory) and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// - Extras: All MessageBoxEx extra's are left unused
		/// - Help button: a help button
		/// - Help file: a provided help file path which will trigger the presence of a help button
		/// - Help navigator: a provided help navigator context
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="options">One of the <see cref="MessageBoxOptions"/> values that specifies which display and
		/// association options will be used for the message box.</param>
		/// <param name="helpFilePath">A string containing the path to the file that provides help for the message box</param>
		/// <param name="helpNavigator">A <see cref="HelpNavigator"/> that determines what kind of help will be displayed</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, string helpFilePath, HelpNavigator helpNavigator)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, true,
								helpNavigator, helpFilePath, null,
								null, null);
			answer = msgForm.ShowDialog();
			return answer;
		}

		/// <summary>
		/// Displays a message window that presents a message (mandatory) and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// - Extras: All MessageBoxEx extra's are left unused
		/// - Help button: a help button
		/// - Help file: a provided help file path which will trigger the presence of a help button
		/// - Help navigator: an implicit <c>HelpNavigator.KeywordIndex</c> as a keyword string value is provided
		/// - Help keyword: a keyword string
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="options">One of the <see cref="MessageBoxOptions"/> values that specifies which display and
		/// association options will be used for the message box.</param>
		/// <param name="helpFilePath">A string containing the path to the file that provides help for the message box</param>
		/// <param name="keyword">A keyword which must be present in the keyword list of the help file</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, string helpFilePath, string keyword)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, true,
								HelpNavigator.KeywordIndex, helpFilePath, keyword,
								null, null);
			answer = msgForm.ShowDialog();
			return answer;
		}

		/// <summary>
		/// Displays a message window - owned by a certain window - that presents a message (mandatory)
		/// and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// - Extras: All MessageBoxEx extra's are left unused
		/// - Help button: a help button
		/// - Help file: a provided help file path which will trigger the presence of a help button
		/// - Help navigator: a provided help navigator context
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="owner">An implementation of <see cref="IWin32Window"/> that will own the message box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="options">One of the <see cref="MessageBoxOptions"/> values that specifies which display and
		/// association options will be used for the message box.</param>
		/// <param name="helpFilePath">A string containing the path to the file that provides help for the message box</param>
		/// <param name="helpNavigator">A <see cref="HelpNavigator"/> that determines what kind of help will be displayed</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, string helpFilePath, HelpNavigator helpNavigator)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, true,
								helpNavigator, helpFilePath, null,
								null, null);
			answer = msgForm.ShowDialog(owner);
			return answer;
		}

		/// <summary>
		/// Displays a message window - owned by a certain window - that presents a message (mandatory)
		/// and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// - Extras: All MessageBoxEx extra's are left unused
		/// - Help button: a help button
		/// - Help file: a provided help file path which will trigger the presence of a help button
		/// - Help navigator: an implicit <c>HelpNavigator.KeywordIndex</c> as a keyword string value is provided
		/// - Help keyword: a keyword string
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="owner">An implementation of <see cref="IWin32Window"/> that will own the message box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="options">One of the <see cref="MessageBoxOptions"/> values that specifies which display and
		/// association options will be used for the message box.</param>
		/// <param name="helpFilePath">A string containing the path to the file that provides help for the message box</param>
		/// <param name="keyword">A keyword which must be present in the keyword list of the help file</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, string helpFilePath, string keyword)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, true,
								HelpNavigator.KeywordIndex, helpFilePath, keyword,
								null, null);
			answer = msgForm.ShowDialog(owner);
			return answer;
		}

		/// <summary>
		/// Displays a message window that presents a message (mandatory) and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// - Extras: All MessageBoxEx extra's are left unused
		/// - Help button: a help button
		/// - Help file: a provided help file path which will trigger the presence of a help button
		/// - Help navigator: a provided help navigator context
		/// - Help keyword: no help keyword
		/// - Help parameter: a help parameter object
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="options">One of the <see cref="MessageBoxOptions"/> values that specifies which display and
		/// association options will be used for the message box.</param>
		/// <param name="helpFilePath">A string containing the path to the file that provides help for the message box</param>
		/// <param name="helpNavigator">A <see cref="HelpNavigator"/> that determines what kind of help will be displayed</param>
		/// <param name="param">The object that created the call to the MessageBoxEx</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, string helpFilePath, HelpNavigator helpNavigator, object param)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, true,
								helpNavigator, helpFilePath, null,
								param, null);
			answer = msgForm.ShowDialog();
			return answer;
		}

		/// <summary>
		/// Displays a message window - owned by a certain window - that presents a message (mandatory)
		/// and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// - Extras: All MessageBoxEx extra's are left unused
		/// - Help button: a help button
		/// - Help file: a provided help file path which will trigger the presence of a help button
		/// - Help navigator: a provided help navigator context
		/// - Help keyword: no help keyword
		/// - Help parameter: a help parameter object
		/// </summary>
		/// <param name="owner">An implementation of <see cref="IWin32Window"/> that will own the message box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="options">One of the <see cref="MessageBoxOptions"/> values that specifies which display and
		/// association options will be used for the message box.</param>
		/// <param name="helpFilePath">A string containing the path to the file that provides help for the message box</param>
		/// <param name="helpNavigator">A <see cref="HelpNavigator"/> that determines what kind of help will be displayed</param>
		/// <param name="param">The object that created the call to the MessageBoxEx</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, string helpFilePath, HelpNavigator helpNavigator, object param)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, true,
								helpNavigator, helpFilePath, null,
								param, null);
			answer = msgForm.ShowDialog(owner);
			return answer;
		}

		/// <summary>
		/// Displays a message window that presents a message (mandatory) and can have
		/// - Controls: OK button
		/// - Icon: no icon
		/// - Title: empty title
		/// - MessageBoxEx non-standard extras: Background colour, font, foreground colour,
		/// icon, opacity, progress bar and check box
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="extras"><see cref="MessageBoxExtras">MessageBoxEx extras</see> object containing
		/// the parameters that describe the look-and-feel if the MessageBoxEx form</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(string text, MessageBoxExtras extras)
		{
			msgForm.Parent = null;
			initializeComponent(text, null,
								MessageBoxButtons.OK, MessageBoxIcon.None,
								MessageBoxDefaultButton.Button1, false,
								HelpNavigator.TableOfContents, null, null,
								null, extras);
			answer = msgForm.ShowDialog();
			return answer;
		}

		/// <summary>
		/// Displays a message window - owned by a certain window - that presents a message (mandatory)
		/// and can have
		/// - Controls: OK button
		/// - Icon: no icon
		/// - Title: empty title
		/// - MessageBoxEx non-standard extras: Background colour, font, foreground colour,
		/// icon, opacity, progress bar and check box
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="owner">An implementation of <see cref="IWin32Window"/> that will own the message box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="extras"><see cref="MessageBoxExtras">MessageBoxEx extras</see> object containing
		/// the parameters that describe the look-and-feel if the MessageBoxEx form</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(IWin32Window owner, string text, MessageBoxExtras extras)
		{
			msgForm.Parent = null;
			initializeComponent(text, null,
								MessageBoxButtons.OK, MessageBoxIcon.None,
								MessageBoxDefaultButton.Button1, false,
								HelpNavigator.TableOfContents, null, null,
								null, extras);
			answer = msgForm.ShowDialog(owner);
			return answer;
		}

		/// <summary>
		/// Displays a message window that presents a message (mandatory) and a title (optional) and can have
		/// - Controls: OK button
		/// - Icon: no icon
		/// - Title: empty title
		/// - MessageBoxEx non-standard extras: Background colour, font, foreground colour,
		/// icon, opacity, progress bar and check box
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="extras"><see cref="MessageBoxExtras">MessageBoxEx extras</see> object containing
		/// the parameters that describe the look-and-feel if the MessageBoxEx form</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(string text, string caption, MessageBoxExtras extras)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								MessageBoxButtons.OK, MessageBoxIcon.None,
								MessageBoxDefaultButton.Button1, false,
								HelpNavigator.TableOfContents, null, null,
								null, extras);
			answer = msgForm.ShowDialog();
			return answer;
		}

		/// <summary>
		/// Displays a message window - owned by a certain window - that presents a message (mandatory) and a title (optional)
		/// and can have
		/// - Controls: OK button
		/// - Icon: no icon
		/// - MessageBoxEx non-standard extras: Background colour, font, foreground colour,
		/// icon, opacity, progress bar and check box
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="owner">An implementation of <see cref="IWin32Window"/> that will own the message box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="extras"><see cref="MessageBoxExtras">MessageBoxEx extras</see> object containing
		/// the parameters that describe the look-and-feel if the MessageBoxEx form</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxExtras extras)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								MessageBoxButtons.OK, MessageBoxIcon.None,
								MessageBoxDefaultButton.Button1, false,
								HelpNavigator.TableOfContents, null, null,
								null, extras);
			answer = msgForm.ShowDialog(owner);
			return answer;
		}

		/// <summary>
		/// Displays a message window that presents a message (mandatory) and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: no icon
		/// - MessageBoxEx non-standard extras: Background colour, font, foreground colour,
		/// icon, opacity, progress bar and check box
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="extras"><see cref="MessageBoxExtras">MessageBoxEx extras</see> object containing
		/// the parameters that describe the look-and-feel if the MessageBoxEx form</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxExtras extras)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, MessageBoxIcon.None,
								MessageBoxDefaultButton.Button1, false,
								HelpNavigator.TableOfContents, null, null,
								null, extras);
			answer = msgForm.ShowDialog();
			return answer;
		}

		/// <summary>
		/// Displays a message window - owned by a certain window - that presents a message (mandatory)
		/// and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: no icon
		/// - MessageBoxEx non-standard extras: Background colour, font, foreground colour,
		/// icon, opacity, progress bar and check box
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="owner">An implementation of <see cref="IWin32Window"/> that will own the message box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="extras"><see cref="MessageBoxExtras">MessageBoxEx extras</see> object containing
		/// the parameters that describe the look-and-feel if the MessageBoxEx form</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxExtras extras)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, MessageBoxIcon.None,
								MessageBoxDefaultButton.Button1, false,
								HelpNavigator.TableOfContents, null, null,
								null, extras);
			answer = msgForm.ShowDialog(owner);
			return answer;
		}

		/// <summary>
		/// Displays a message window that presents a message (mandatory) and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - MessageBoxEx non-standard extras: Background colour, font, foreground colour,
		/// icon, opacity, progress bar and check box
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="extras"><see cref="MessageBoxExtras">MessageBoxEx extras</see> object containing
		/// the parameters that describe the look-and-feel if the MessageBoxEx form</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxExtras extras)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								MessageBoxDefaultButton.Button1, false,
								HelpNavigator.TableOfContents, null, null,
								null, extras);
			answer = msgForm.ShowDialog();
			return answer;
		}

		/// <summary>
		/// Displays a message window - owned by a certain window - that presents a message (mandatory)
		/// and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - MessageBoxEx non-standard extras: Background colour, font, foreground colour,
		/// icon, opacity, progress bar and check box
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="owner">An implementation of <see cref="IWin32Window"/> that will own the message box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="extras"><see cref="MessageBoxExtras">MessageBoxEx extras</see> object containing
		/// the parameters that describe the look-and-feel if the MessageBoxEx form</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxExtras extras)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								MessageBoxDefaultButton.Button1, false,
								HelpNavigator.TableOfContents, null, null,
								null, extras);
			answer = msgForm.ShowDialog(owner);
			return answer;
		}

		/// <summary>
		/// Displays a message window that presents a message (mandatory) and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// - MessageBoxEx non-standard extras: Background colour, font, foreground colour,
		/// icon, opacity, progress bar and check box
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="extras"><see cref="MessageBoxExtras">MessageBoxEx extras</see> object containing
		/// the parameters that describe the look-and-feel if the MessageBoxEx form</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxExtras extras)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, false,
								HelpNavigator.TableOfContents, null, null,
								null, extras);
			answer = msgForm.ShowDialog();
			return answer;
		}

		/// <summary>
		/// Displays a message window - owned by a certain window - that presents a message (mandatory)
		/// and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// - MessageBoxEx non-standard extras: Background colour, font, foreground colour,
		/// icon, opacity, progress bar and check box
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="owner">An implementation of <see cref="IWin32Window"/> that will own the message box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="extras"><see cref="MessageBoxExtras">MessageBoxEx extras</see> object containing
		/// the parameters that describe the look-and-feel if the MessageBoxEx form</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxExtras extras)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, false,
								HelpNavigator.TableOfContents, null, null,
								null, extras);
			answer = msgForm.ShowDialog(owner);
			return answer;
		}

		/// <summary>
		/// Displays a message window that presents a message (mandatory) and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// The options can receive the following values or a combination of the following values
		/// <list type="table">
		/// <listheader>
		///		<term></term>
		///		<description></description>
		/// </listheader>
		/// <item>
		/// <term>DefaultDesktopOnly</term>
		/// <description>The message box is displayed on the active desktop</description>
		/// </item>
		/// <item>
		/// <term>RightAlign</term>
		/// <description></description>
		/// </item>
		/// <item>
		/// <term>RtlReading</term>
		/// <description></description>
		/// </item>
		/// <item>
		/// <term>ServiceNotification</term>
		/// <description>The message box is displayed on the active desktop</description>
		/// </item>
		/// </list>
		/// - MessageBoxEx non-standard extras: Background colour, font, foreground colour,
		/// icon, opacity, progress bar and check box
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="options">One of the <see cref="MessageBoxOptions"/> values that specifies which display and
		/// association options will be used for the message box.</param>
		/// <param name="extras"><see cref="MessageBoxExtras">MessageBoxEx extras</see> object containing
		/// the parameters that describe the look-and-feel if the MessageBoxEx form</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, MessageBoxExtras extras)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, false,
								HelpNavigator.TableOfContents, null, null,
								null, extras);
			answer = msgForm.ShowDialog();
			return answer;
		}

		/// <summary>
		/// Displays a message window - owned by a certain window - that presents a message (mandatory)
		/// and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// The options can receive the following values or a combination of the following values
		/// <list type="table">
		/// <listheader>
		///		<term></term>
		///		<description></description>
		/// </listheader>
		/// <item>
		/// <term>DefaultDesktopOnly</term>
		/// <description>The message box is displayed on the active desktop</description>
		/// </item>
		/// <item>
		/// <term>RightAlign</term>
		/// <description></description>
		/// </item>
		/// <item>
		/// <term>RtlReading</term>
		/// <description></description>
		/// </item>
		/// <item>
		/// <term>ServiceNotification</term>
		/// <description>The message box is displayed on the active desktop</description>
		/// </item>
		/// </list>
		/// - MessageBoxEx non-standard extras: Background colour, font, foreground colour,
		/// icon, opacity, progress bar and check box
		/// - Help button: no help button
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="owner">An implementation of <see cref="IWin32Window"/> that will own the message box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="options">One of the <see cref="MessageBoxOptions"/> values that specifies which display and
		/// association options will be used for the message box.</param>
		/// <param name="extras"><see cref="MessageBoxExtras">MessageBoxEx extras</see> object containing
		/// the parameters that describe the look-and-feel if the MessageBoxEx form</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, MessageBoxExtras extras)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, false,
								HelpNavigator.TableOfContents, null, null,
								null, extras);
			answer = msgForm.ShowDialog(owner);
			return answer;
		}

		/// <summary>
		/// Displays a message window that presents a message (mandatory) and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// The options can receive the following values or a combination of the following values
		/// <list type="table">
		/// <listheader>
		///		<term></term>
		///		<description></description>
		/// </listheader>
		/// <item>
		/// <term>DefaultDesktopOnly</term>
		/// <description>The message box is displayed on the active desktop</description>
		/// </item>
		/// <item>
		/// <term>RightAlign</term>
		/// <description></description>
		/// </item>
		/// <item>
		/// <term>RtlReading</term>
		/// <description></description>
		/// </item>
		/// <item>
		/// <term>ServiceNotification</term>
		/// <description>The message box is displayed on the active desktop</description>
		/// </item>
		/// </list>
		/// - Help button: an optional help button determined by the displayHelpButton parameter
		/// - MessageBoxEx non-standard extras: Background colour, font, foreground colour,
		/// icon, opacity, progress bar and check box
		/// - Help file: no help file
		/// - Help navigator: no help navigator
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="options">One of the <see cref="MessageBoxOptions"/> values that specifies which display and
		/// association options will be used for the message box.</param>
		/// <param name="displayHelpButton">Flag that determines whether a help button must be added to the message box
		/// buttons</param>
		/// <param name="extras"><see cref="MessageBoxExtras">MessageBoxEx extras</see> object containing
		/// the parameters that describe the look-and-feel if the MessageBoxEx form</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, bool displayHelpButton, MessageBoxExtras extras)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, displayHelpButton,
								HelpNavigator.TableOfContents, null, null,
								null, extras);
			answer = msgForm.ShowDialog();
			return answer;
		}

		/// <summary>
		/// Displays a message window that presents a message (mandatory) and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// The options can receive the following values or a combination of the following values
		/// <list type="table">
		/// <listheader>
		///		<term></term>
		///		<description></description>
		/// </listheader>
		/// <item>
		/// <term>DefaultDesktopOnly</term>
		/// <description>The message box is displayed on the active desktop</description>
		/// </item>
		/// <item>
		/// <term>RightAlign</term>
		/// <description></description>
		/// </item>
		/// <item>
		/// <term>RtlReading</term>
		/// <description></description>
		/// </item>
		/// <item>
		/// <term>ServiceNotification</term>
		/// <description>The message box is displayed on the active desktop</description>
		/// </item>
		/// </list>
		/// - MessageBoxEx non-standard extras: Background colour, font, foreground colour,
		/// icon, opacity, progress bar and check box
		/// - Help button: a help button
		/// - Help file: a provided help file path which will trigger the presence of a help button
		/// - Help navigator: <c>HelpNavigator.TableOfContents</c>
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="options">One of the <see cref="MessageBoxOptions"/> values that specifies which display and
		/// association options will be used for the message box.</param>
		/// <param name="helpFilePath">A string containing the path to the file that provides help for the message box</param>
		/// <param name="extras"><see cref="MessageBoxExtras">MessageBoxEx extras</see> object containing
		/// the parameters that describe the look-and-feel if the MessageBoxEx form</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, string helpFilePath, MessageBoxExtras extras)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, true,
								HelpNavigator.TableOfContents, helpFilePath, null,
								null, extras);
			answer = msgForm.ShowDialog();
			return answer;
		}

		/// <summary>
		/// Displays a message window - owned by a certain window - that presents a message (mandatory)
		/// and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// The options can receive the following values or a combination of the following values
		/// <list type="table">
		/// <listheader>
		///		<term></term>
		///		<description></description>
		/// </listheader>
		/// <item>
		/// <term>DefaultDesktopOnly</term>
		/// <description>The message box is displayed on the active desktop</description>
		/// </item>
		/// <item>
		/// <term>RightAlign</term>
		/// <description></description>
		/// </item>
		/// <item>
		/// <term>RtlReading</term>
		/// <description></description>
		/// </item>
		/// <item>
		/// <term>ServiceNotification</term>
		/// <description>The message box is displayed on the active desktop</description>
		/// </item>
		/// </list>
		/// - MessageBoxEx non-standard extras: Background colour, font, foreground colour,
		/// icon, opacity, progress bar and check box
		/// - Help button: a help button
		/// - Help file: a provided help file path which will trigger the presence of a help button
		/// - Help navigator: <c>HelpNavigator.TableOfContents</c>
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="owner">An implementation of <see cref="IWin32Window"/> that will own the message box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="options">One of the <see cref="MessageBoxOptions"/> values that specifies which display and
		/// association options will be used for the message box.</param>
		/// <param name="helpFilePath">A string containing the path to the file that provides help for the message box</param>
		/// <param name="extras"><see cref="MessageBoxExtras">MessageBoxEx extras</see> object containing
		/// the parameters that describe the look-and-feel if the MessageBoxEx form</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, string helpFilePath, MessageBoxExtras extras)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, true,
								HelpNavigator.TableOfContents, helpFilePath, null,
								null, extras);
			answer = msgForm.ShowDialog(owner);
			return answer;
		}

		/// <summary>
		/// Displays a message window that presents a message (mandatory) and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// The options can receive the following values or a combination of the following values
		/// <list type="table">
		/// <listheader>
		///		<term></term>
		///		<description></description>
		/// </listheader>
		/// <item>
		/// <term>DefaultDesktopOnly</term>
		/// <description>The message box is displayed on the active desktop</description>
		/// </item>
		/// <item>
		/// <term>RightAlign</term>
		/// <description></description>
		/// </item>
		/// <item>
		/// <term>RtlReading</term>
		/// <description></description>
		/// </item>
		/// <item>
		/// <term>ServiceNotification</term>
		/// <description>The message box is displayed on the active desktop</description>
		/// </item>
		/// </list>
		/// - MessageBoxEx non-standard extras: Background colour, font, foreground colour,
		/// icon, opacity, progress bar and check box
		/// - Help button: a help button
		/// - Help file: a provided help file path which will trigger the presence of a help button
		/// - Help navigator: a provided help navigator context
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="options">One of the <see cref="MessageBoxOptions"/> values that specifies which display and
		/// association options will be used for the message box.</param>
		/// <param name="helpFilePath">A string containing the path to the file that provides help for the message box</param>
		/// <param name="helpNavigator">A <see cref="HelpNavigator"/> that determines what kind of help will be displayed</param>
		/// <param name="extras"><see cref="MessageBoxExtras">MessageBoxEx extras</see> object containing
		/// the parameters that describe the look-and-feel if the MessageBoxEx form</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, string helpFilePath, HelpNavigator helpNavigator, MessageBoxExtras extras)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, true,
								helpNavigator, helpFilePath, null,
								null, extras);
			answer = msgForm.ShowDialog();
			return answer;
		}

		/// <summary>
		/// Displays a message window that presents a message (mandatory) and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// The options can receive the following values or a combination of the following values
		/// <list type="table">
		/// <listheader>
		///		<term></term>
		///		<description></description>
		/// </listheader>
		/// <item>
		/// <term>DefaultDesktopOnly</term>
		/// <description>The message box is displayed on the active desktop</description>
		/// </item>
		/// <item>
		/// <term>RightAlign</term>
		/// <description></description>
		/// </item>
		/// <item>
		/// <term>RtlReading</term>
		/// <description></description>
		/// </item>
		/// <item>
		/// <term>ServiceNotification</term>
		/// <description>The message box is displayed on the active desktop</description>
		/// </item>
		/// </list>
		/// - MessageBoxEx non-standard extras: Background colour, font, foreground colour,
		/// icon, opacity, progress bar and check box
		/// - Help button: a help button
		/// - Help file: a provided help file path which will trigger the presence of a help button
		/// - Help navigator: an implicit <c>HelpNavigator.KeywordIndex</c> as a keyword string value is provided
		/// - Help keyword: a keyword string
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="options">One of the <see cref="MessageBoxOptions"/> values that specifies which display and
		/// association options will be used for the message box.</param>
		/// <param name="helpFilePath">A string containing the path to the file that provides help for the message box</param>
		/// <param name="keyword">A keyword which must be present in the keyword list of the help file</param>
		/// <param name="extras"><see cref="MessageBoxExtras">MessageBoxEx extras</see> object containing
		/// the parameters that describe the look-and-feel if the MessageBoxEx form</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, string helpFilePath, string keyword, MessageBoxExtras extras)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, true,
								HelpNavigator.KeywordIndex, helpFilePath, keyword,
								null, extras);
			answer = msgForm.ShowDialog();
			return answer;
		}

		/// <summary>
		/// Displays a message window - owned by a certain window - that presents a message (mandatory)
		/// and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// The options can receive the following values or a combination of the following values
		/// <list type="table">
		/// <listheader>
		///		<term></term>
		///		<description></description>
		/// </listheader>
		/// <item>
		/// <term>DefaultDesktopOnly</term>
		/// <description>The message box is displayed on the active desktop</description>
		/// </item>
		/// <item>
		/// <term>RightAlign</term>
		/// <description></description>
		/// </item>
		/// <item>
		/// <term>RtlReading</term>
		/// <description></description>
		/// </item>
		/// <item>
		/// <term>ServiceNotification</term>
		/// <description>The message box is displayed on the active desktop</description>
		/// </item>
		/// </list>
		/// - MessageBoxEx non-standard extras: Background colour, font, foreground colour,
		/// icon, opacity, progress bar and check box
		/// - Help button: a help button
		/// - Help file: a provided help file path which will trigger the presence of a help button
		/// - Help navigator: a provided help navigator context
		/// - Help keyword: no help keyword
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="owner">An implementation of <see cref="IWin32Window"/> that will own the message box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="options">One of the <see cref="MessageBoxOptions"/> values that specifies which display and
		/// association options will be used for the message box.</param>
		/// <param name="helpFilePath">A string containing the path to the file that provides help for the message box</param>
		/// <param name="helpNavigator">A <see cref="HelpNavigator"/> that determines what kind of help will be displayed</param>
		/// <param name="extras"><see cref="MessageBoxExtras">MessageBoxEx extras</see> object containing
		/// the parameters that describe the look-and-feel if the MessageBoxEx form</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, string helpFilePath, HelpNavigator helpNavigator, MessageBoxExtras extras)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, true,
								helpNavigator, helpFilePath, null,
								null, extras);
			answer = msgForm.ShowDialog(owner);
			return answer;
		}

		/// <summary>
		/// Displays a message window - owned by a certain window - that presents a message (mandatory)
		/// and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// The options can receive the following values or a combination of the following values
		/// <list type="table">
		/// <listheader>
		///		<term></term>
		///		<description></description>
		/// </listheader>
		/// <item>
		/// <term>DefaultDesktopOnly</term>
		/// <description>The message box is displayed on the active desktop</description>
		/// </item>
		/// <item>
		/// <term>RightAlign</term>
		/// <description></description>
		/// </item>
		/// <item>
		/// <term>RtlReading</term>
		/// <description></description>
		/// </item>
		/// <item>
		/// <term>ServiceNotification</term>
		/// <description>The message box is displayed on the active desktop</description>
		/// </item>
		/// </list>
		/// - MessageBoxEx non-standard extras: Background colour, font, foreground colour,
		/// icon, opacity, progress bar and check box
		/// - Help button: a help button
		/// - Help file: a provided help file path which will trigger the presence of a help button
		/// - Help navigator: an implicit <c>HelpNavigator.KeywordIndex</c> as a keyword string value is provided
		/// - Help keyword: a keyword string
		/// - Help parameter: no help parameter
		/// </summary>
		/// <param name="owner">An implementation of <see cref="IWin32Window"/> that will own the message box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="options">One of the <see cref="MessageBoxOptions"/> values that specifies which display and
		/// association options will be used for the message box.</param>
		/// <param name="helpFilePath">A string containing the path to the file that provides help for the message box</param>
		/// <param name="keyword">A keyword which must be present in the keyword list of the help file</param>
		/// <param name="extras"><see cref="MessageBoxExtras">MessageBoxEx extras</see> object containing
		/// the parameters that describe the look-and-feel if the MessageBoxEx form</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, string helpFilePath, string keyword, MessageBoxExtras extras)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, true,
								HelpNavigator.KeywordIndex, helpFilePath, keyword,
								null, extras);
			answer = msgForm.ShowDialog(owner);
			return answer;
		}

		/// <summary>
		/// Displays a message window that presents a message (mandatory) and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// The options can receive the following values or a combination of the following values
		/// <list type="table">
		/// <listheader>
		///		<term></term>
		///		<description></description>
		/// </listheader>
		/// <item>
		/// <term>DefaultDesktopOnly</term>
		/// <description>The message box is displayed on the active desktop</description>
		/// </item>
		/// <item>
		/// <term>RightAlign</term>
		/// <description></description>
		/// </item>
		/// <item>
		/// <term>RtlReading</term>
		/// <description></description>
		/// </item>
		/// <item>
		/// <term>ServiceNotification</term>
		/// <description>The message box is displayed on the active desktop</description>
		/// </item>
		/// </list>
		/// - MessageBoxEx non-standard extras: Background colour, font, foreground colour,
		/// icon, opacity, progress bar and check box
		/// - Help button: a help button
		/// - Help file: a provided help file path which will trigger the presence of a help button
		/// - Help navigator: a provided help navigator context
		/// - Help keyword: no help keyword
		/// - Help parameter: a help parameter object
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="options">One of the <see cref="MessageBoxOptions"/> values that specifies which display and
		/// association options will be used for the message box.</param>
		/// <param name="helpFilePath">A string containing the path to the file that provides help for the message box</param>
		/// <param name="helpNavigator">A <see cref="HelpNavigator"/> that determines what kind of help will be displayed</param>
		/// <param name="param">The object that created the call to the MessageBoxEx</param>
		/// <param name="extras"><see cref="MessageBoxExtras">MessageBoxEx extras</see> object containing
		/// the parameters that describe the look-and-feel if the MessageBoxEx form</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, string helpFilePath, HelpNavigator helpNavigator, object param, MessageBoxExtras extras)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, true,
								helpNavigator, helpFilePath, null,
								param, extras);
			answer = msgForm.ShowDialog();
			return answer;
		}

		/// <summary>
		/// Displays a message window - owned by a certain window - that presents a message (mandatory)
		/// and a title (optional) and can have
		/// - Controls: one or more of the following buttons => OK, OK&Cancel, 
		/// Yes&No, Yes&No&Cancel, Abort&Retry&Ignore, Retry&Cancel, depending on the parameter buttons
		/// - Icon: one of the following icons => Information, Question, Warning, Error
		/// - The button of which the caption is indicated by defaultButton can be default (styled differently);
		/// defaultButton can receive the following values:
		/// <list type="table">
		/// <listheader>
		///		<term>items</term>
		///		<description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Button1</term>
		/// <description>The first button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button2</term>
		/// <description>The second button is defaulted</description>
		/// </item>
		/// <item>
		/// <term>Button3</term>
		/// <description>The third button is defaulted</description>
		/// </item>
		/// </list>
		/// The options can receive the following values or a combination of the following values
		/// <list type="table">
		/// <listheader>
		///		<term></term>
		///		<description></description>
		/// </listheader>
		/// <item>
		/// <term>DefaultDesktopOnly</term>
		/// <description>The message box is displayed on the active desktop</description>
		/// </item>
		/// <item>
		/// <term>RightAlign</term>
		/// <description></description>
		/// </item>
		/// <item>
		/// <term>RtlReading</term>
		/// <description></description>
		/// </item>
		/// <item>
		/// <term>ServiceNotification</term>
		/// <description>The message box is displayed on the active desktop</description>
		/// </item>
		/// </list>
		/// - MessageBoxEx non-standard extras: Background colour, font, foreground colour,
		/// icon, opacity, progress bar and check box
		/// - Help button: a help button
		/// - Help file: a provided help file path which will trigger the presence of a help button
		/// - Help navigator: a provided help navigator context
		/// - Help keyword: no help keyword
		/// - Help parameter: a help parameter object
		/// </summary>
		/// <param name="owner">An implementation of <see cref="IWin32Window"/> that will own the message box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.
		/// </param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default
		/// button for the message box.</param>
		/// <param name="options">One of the <see cref="MessageBoxOptions"/> values that specifies which display and
		/// association options will be used for the message box.</param>
		/// <param name="helpFilePath">A string containing the path to the file that provides help for the message box</param>
		/// <param name="helpNavigator">A <see cref="HelpNavigator"/> that determines what kind of help will be displayed</param>
		/// <param name="param">The object that created the call to the MessageBoxEx</param>
		/// <param name="extras"><see cref="MessageBoxExtras">MessageBoxEx extras</see> object containing
		/// the parameters that describe the look-and-feel if the MessageBoxEx form</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, string helpFilePath, HelpNavigator helpNavigator, object param, MessageBoxExtras extras)
		{
			msgForm.Parent = null;
			initializeComponent(text, caption,
								buttons, icon,
								defaultButton, true,
								helpNavigator, helpFilePath, null,
								param, extras);
			answer = msgForm.ShowDialog(owner);
			return answer;
		}

		/// <summary>
		/// Enter must trigger whichever button has focus, not only the default one. Each button
		/// therefore takes over AcceptButton when it gains focus.
		/// </summary>
		private static void attachFocusHandlers(Button[] buttons)
		{
			foreach (Button button in buttons)
				button.GotFocus += new EventHandler(button_Focussed);
		}

		private static void button_Focussed(object sender, EventArgs e)
		{
			Button button = sender as Button;
			// With AcceptButton following focus, pressing Enter after tabbing to a button returns
			// that button's result.
			msgForm.AcceptButton = button;
		}

		private static void button_Click(object sender, EventArgs e)
		{
			Button button = sender as Button;
			// The Tag holds the caption key, such as "buttonTextYes". That key drives both the
			// caption text and the returned DialogResult.
			string buttonTag = (string) button.Tag;
			// The Help button does not close the form. It only opens help, and the box stays open
			// for an answer.
			if (buttonTag.Equals("buttonTextHelp"))
			{
				showHelp(_helpFilePath, _helpNavigator, _helpKeyWord, _helpParam);
			}
			else
			{
				// The result comes from the tag rather than the caption, so translated captions do
				// not change the returned value.
				// Must be set before the result: setting the result of a modal form already
				// closes it under Mono. formClosing reads it to allow the close and to keep
				// this result instead of the default button's.
				buttonPressed = true;
				msgForm.DialogResult = getDialogResult(buttonTag);
				msgForm.Close();
			}
		}

		/// <summary>
		/// Called before formButtons is replaced so the old buttons no longer hold the focus
		/// handler.
		/// </summary>
		private static void detachFocusHandlers(Button[] buttons)
		{
			foreach (Button button in buttons) button.GotFocus -= button_Focussed;
		}

		/// <summary>
		/// Runs each time the form is activated. It gives the default look and the focus back to
		/// the default button, including after the help window has taken focus.
		/// </summary>
		private static void formActivated(object sender, EventArgs e)
		{
			try
			{
				// Reset all default assignments
				for (int i = 0; i < nrButtons; i++)
					formButtons[i].NotifyDefault(false);
				// defaultButton has already been remapped to an index that exists, so Button2 and
				// Button3 only occur when there are enough buttons.
				if (defaultButton == MessageBoxDefaultButton.Button1)
				{
					formButtons[0].NotifyDefault(true);
					msgForm.ActiveControl = formButtons[0];
				}
				else if (defaultButton == MessageBoxDefaultButton.Button2)
				{
					formButtons[1].NotifyDefault(true);
					msgForm.ActiveControl = formButtons[1];
				}
				else if (defaultButton == MessageBoxDefaultButton.Button3)
				{
					formButtons[2].NotifyDefault(true);
					msgForm.ActiveControl = formButtons[2];
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Decides whether a close may proceed and, on a close that no button caused, what result
		/// the dialog returns.
		/// </summary>
		private static void formClosing(object sender, FormClosingEventArgs e)
		{
			// A close by the title bar or Alt+F4 is refused while two or more buttons are shown
			// and neither a button nor the timeout has answered. A lone OK button lets the user
			// close the box freely.
			if ((e.CloseReason == CloseReason.UserClosing) && (!buttonPressed) && (!timedOut) && (nrButtons > 1))
			{
				e.Cancel = true;
			}
			else
			{
				// The timer stops with the form. Otherwise ticks could keep arriving after the
				// dialog has closed.
				if (!(timer == null))
				{
					timer.Dispose();
				}
				// On a timeout, or a user close with a single button, the default button's answer
				// is returned. Example: YesNo with Button2 gives DialogResult.No after the
				// countdown.
				if (!buttonPressed)
				{
					int index = 0;
					if (defaultButton == MessageBoxDefaultButton.Button2) index = 1;
					if (defaultButton == MessageBoxDefaultButton.Button3) index = 2;
					msgForm.DialogResult = getDialogResult((string)formButtons[index].Tag);
				}
				// All controls are removed, the caller's CheckBox and ProgressBar among them, so
				// the next call starts from an empty shared form. Removal runs from the end so the
				// remaining indices stay valid.
				int nrElements = msgForm.Controls.Count - 1;
				for (int iter = nrElements; iter >= 0; iter--)
				{
					msgForm.Controls.RemoveAt(iter);
				}
			}
		}

		/// <summary>
		/// Maps each caption key to its localized resource string. The result is index-aligned with
		/// the keys.
		/// </summary>
		private static string[] getButtonCaptions(string[] buttonCapKeys)
		{
			string[] buttonCaps = new string[buttonCapKeys.Length];
			for (int iter = 0; iter < buttonCapKeys.Length; iter++)
			{
				// "buttonTextTryAgain" reuses the Retry resource text, in line with
				// getDialogResult, which maps it to Retry.
				if (buttonCapKeys[iter].Equals("buttonTextAbort")) buttonCaps[iter] = Quarovan.Controls.Properties.Resources.buttonTextAbort;
				else if (buttonCapKeys[iter].Equals("buttonTextCancel")) buttonCaps[iter] = Quarovan.Controls.Properties.Resources.buttonTextCancel;
				else if (buttonCapKeys[iter].Equals("buttonTextIgnore")) buttonCaps[iter] = Quarovan.Controls.Properties.Resources.buttonTextIgnore;
				else if (buttonCapKeys[iter].Equals("buttonTextNo")) buttonCaps[iter] = Quarovan.Controls.Properties.Resources.buttonTextNo;
				else if (buttonCapKeys[iter].Equals("buttonTextOK")) buttonCaps[iter] = Quarovan.Controls.Properties.Resources.buttonTextOK;
				else if (buttonCapKeys[iter].Equals("buttonTextRetry")) buttonCaps[iter] = Quarovan.Controls.Properties.Resources.buttonTextRetry;
				else if (buttonCapKeys[iter].Equals("buttonTextTryAgain")) buttonCaps[iter] = Quarovan.Controls.Properties.Resources.buttonTextRetry;
				else if (buttonCapKeys[iter].Equals("buttonTextYes")) buttonCaps[iter] = Quarovan.Controls.Properties.Resources.buttonTextYes;
				// A key with no resource text gets a caption made from the key itself. Example:
				// "buttonTextHelp" becomes "&Help", with H as the mnemonic.
				if (String.IsNullOrEmpty(buttonCaps[iter]))
					buttonCaps[iter] = buttonCapKeys[iter].Replace("buttonText", "&");
			}
			return buttonCaps;
		}

		/// <summary>
		/// Maps a button tag to the result returned by ShowDialog. An unknown tag, such as the Help
		/// tag, yields None.
		/// </summary>
		private static DialogResult getDialogResult(string tag)
		{
			if (tag.Equals("buttonTextAbort")) return DialogResult.Abort;
			if (tag.Equals("buttonTextCancel")) return DialogResult.Cancel;
			if (tag.Equals("buttonTextIgnore")) return DialogResult.Ignore;
			if (tag.Equals("buttonTextNo")) return DialogResult.No;
			if (tag.Equals("buttonTextOK")) return DialogResult.OK;
			if (tag.Equals("buttonTextRetry")) return DialogResult.Retry;
			if (tag.Equals("buttonTextTryAgain")) return DialogResult.Retry;
			if (tag.Equals("buttonTextYes")) return DialogResult.Yes;
			return DialogResult.None;
		}

		/// <summary>
		/// Finds the longest available (existing) file path.
		/// </summary>
		/// <remarks>This methos checks for the helpfile, stating that the helpfile location should
		/// be the application directory. When the given file does not exist, the help namespace of a
		/// <see cref="HelpProvider"/> field on a form of the entry assembly is used.</remarks>
		/// <param name="filePath">The path of the file ot be checked, either an absolute path to the file,
		/// or a relative path to the executing assembly's root directory.</param>
		/// <returns>The original path, an implied path to the help file or null if no file could be determined
		/// as a valid help file.</returns>
		private static string getHelpFilePath(string filePath)
		{
			// The given path is returned as is only when it is non-empty and the file exists.
			// Otherwise the entry assembly is searched for a fallback.
			if (!((!string.IsNullOrEmpty(filePath)) && (System.IO.File.Exists(filePath))))
			{
				try
				{
					// Every type in the entry assembly is scanned. Any failure while doing so, a
					// null entry assembly included, ends in the empty catch and a null result.
					Assembly assemblyInformation = Assembly.GetEntryAssembly();
					Type[] types = assemblyInformation.GetTypes();
					foreach (Type t in types)
					{
						// Only types deriving directly from Form are checked. A form derived from
						// another custom form is passed over.
						if (t.BaseType.Equals(typeof(Form)))
						{
							FieldInfo[] fieldInformation = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
							foreach (FieldInfo fieldInfo in fieldInformation)
							{
								if (fieldInfo.FieldType.Equals(typeof(HelpProvider)))
								{
									// A HelpProvider field only has a value on an instance, so the
									// form type is constructed here. This runs that form's
									// constructor as a side effect.
									object x = Activator.CreateInstance(t);
									HelpProvider hp = fieldInfo.GetValue(x) as HelpProvider;
									if ((hp != null) && (hp.HelpNamespace != null))
									{
										// The first non-null HelpNamespace found wins, in the
										// order GetTypes returns the types.
										return hp.HelpNamespace;
									}
								}
							}
						}
					}
				}
				catch (Exception)
				{}
				// Null means no help file. showHelp then does nothing because File.Exists is false
				// for null.
				return null;
			}
			return filePath;
		}

		/// <summary>
		/// Initializes the components of the MessageBoxEx.
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.</param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
		/// in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box. If an icon is provided by the MessageBoxExtras object in extras, this icon is used.
		/// </param>
		/// <param name="defButton">The default button of the message box.</param>
		/// <param name="helpButton">Provides a help button; when this is false, no help button will be displayed.
		/// </param>
		/// <param name="helpFilePath">" path to the help file</param>
		/// <param name="helpKeyWord">"keyword for searching a help topic</param>
		/// <param name="helpNavigator">" help navigator describing how to find a topic</param>
		/// <param name="helpParam">object being passed that has triggered the MessageBoxEx call, for reference purposes</param>
		/// <param name="extras">addional features, see <see cref="MessageBoxExtras"/></param>
		private static void initializeComponent(string text, string caption,
												MessageBoxButtons buttons, MessageBoxIcon icon,
												MessageBoxDefaultButton defButton, bool helpButton,
												HelpNavigator helpNavigator, string helpFilePath, string helpKeyWord,
												object helpParam,
												MessageBoxExtras extras)
		{
			// These flags are reset on every call because the form and its state are shared with
			// the previous box.
			buttonPressed = false;
			timedOut = false;
			defaultButton = defButton;
			_helpNavigator = helpNavigator;
			// The path is resolved once here, not when Help is pressed, so the fallback reflection
			// search runs on every call that shows the box.
			_helpFilePath = getHelpFilePath(helpFilePath);
			_helpKeyWord = helpKeyWord;
			_helpParam = helpParam;
			// Initialize MessageBoxEx Form
			msgForm.SuspendLayout();
			// Define border widths and margins in form
			int defaultMargin = 12;
			// These starting values are overwritten below. The later code uses them only as
			// running x and y positions for layout.
			int iconLeft = 12;
			int iconTop = 12;
			int iconHeight = 0;
			int iconWidth = 0;
			// The margin set here is a placeholder. measureSizes replaces it with the width of
			// "Ag" in the chosen font.
			int margin = 6;
			int progressHeight = 0;
			int checkHeight = 0;
			int captionWidth, buttonHeight, buttonWidth, formHeight, formWidth, textHeight, textWidth;
			string[] buttons2show = null;
			string[] buttonCaptions = null;

			// Initialise form environment: padding and margins
			iconLeft = defaultMargin;
			iconTop = defaultMargin;
			margin = defaultMargin/2;
			iconHeight = iconWidth = 0;
			// An icon area is reserved when either a standard icon is requested or the extras
			// carry their own icon. The custom icon takes priority.
			if ((!(icon == MessageBoxIcon.None))
				|| ((extras != null) && (extras.Icon != null)))
			{
				// Icons are drawn at a fixed 32 by 32 pixels. iconWidth and iconHeight also feed
				// the text offset and the form size below.
				iconHeight = iconWidth = 32;
				iconBox = new PictureBox();
				((ISupportInitialize)(iconBox)).BeginInit();
				if ((extras != null) && (extras.Icon != null))
				{
					iconBox.Image = extras.Icon.ToBitmap();
				}
				else
				{
					// Only four cases are needed. Information, Warning, Error and Stop are aliases
					// of Asterisk, Exclamation and Hand in MessageBoxIcon.
					switch (icon)
					{
						case (MessageBoxIcon.Asterisk):
							iconBox.Image = SystemIcons.Asterisk.ToBitmap();
							break;
						case (MessageBoxIcon.Exclamation):
							iconBox.Image = SystemIcons.Warning.ToBitmap();
							break;
						case (MessageBoxIcon.Hand):
							iconBox.Image = SystemIcons.Error.ToBitmap();
							break;
						case (MessageBoxIcon.Question):
							iconBox.Image = SystemIcons.Question.ToBitmap();
							break;
					}
				}
				iconBox.Location = new Point(iconLeft, iconTop);
				iconBox.Name = "iconBox";
				iconBox.Size = new Size(iconWidth, iconHeight);
				iconBox.TabIndex = 0;
				iconBox.TabStop = false;
				msgForm.Controls.Add(iconBox);
				((ISupportInitialize)(iconBox)).EndInit();
			}
			// Create form buttons that trigger a return code
			if (helpButton)
			{
				// The Help key is always appended last, so the answer buttons keep indices 0 to 2
				// and line up with MessageBoxDefaultButton.
				switch (buttons)
				{
					case (MessageBoxButtons.AbortRetryIgnore):
						buttons2show = new string[]
						{
							"buttonTextAbort",
							"buttonTextRetry",
							"buttonTextIgnore",
							"buttonTextHelp"
						};
						break;
					case (MessageBoxButtons.OK):
						buttons2show = new string[]
						{
							"buttonTextOK",
							"buttonTextHelp"
						};
						break;
					case (MessageBoxButtons.OKCancel):
						buttons2show = new string[]
						{
							"buttonTextOK",
							"buttonTextCancel",
							"buttonTextHelp"
						};
						break;
					case (MessageBoxButtons.RetryCancel):
						buttons2show = new string[]
						{
							"buttonTextRetry",
							"buttonTextCancel",
							"buttonTextHelp"
						};
						break;
					case (MessageBoxButtons.YesNo):
						buttons2show = new string[]
						{
							"buttonTextYes",
							"buttonTextNo",
							"buttonTextHelp"
						};
						break;
					case (MessageBoxButtons.YesNoCancel):
						buttons2show = new string[]
						{
							"buttonTextYes",
							"buttonTextNo",
							"buttonTextCancel",
							"buttonTextHelp"
						};
						break;
				}
			}
			else
			{
				switch (buttons)
				{
					case (MessageBoxButtons.AbortRetryIgnore):
						buttons2show = new string[]
						{
							"buttonTextAbort",
							"buttonTextRetry",
							"buttonTextIgnore"
						};
						break;
					case (MessageBoxButtons.OK):
						buttons2show = new string[]
						{
							"buttonTextOK"
						};
						break;
					case (MessageBoxButtons.OKCancel):
						buttons2show = new string[]
						{
							"buttonTextOK",
							"buttonTextCancel"
						};
						break;
					case (MessageBoxButtons.RetryCancel):
						buttons2show = new string[]
						{
							"buttonTextRetry",
							"buttonTextCancel"
						};
						break;
					case (MessageBoxButtons.YesNo):
						buttons2show = new string[]
						{
							"buttonTextYes",
							"buttonTextNo"
						};
						break;
					case (MessageBoxButtons.YesNoCancel):
						buttons2show = new string[]
						{
							"buttonTextYes",
							"buttonTextNo",
							"buttonTextCancel"
						};
						break;
				}
			}
			// Set first or last button as the default button depending on its' number
			nrButtons = buttons2show.Length;
			// A default index that points at Help or past the end is moved back, so the default is
			// always an answer button. Example: OKCancel plus Help (3 buttons) with Button3
			// becomes Button2, Cancel.
			if (helpButton)
			{
				if (nrButtons == 3)
				{
					if (defaultButton == MessageBoxDefaultButton.Button3) defaultButton = MessageBoxDefaultButton.Button2;
				}
				else if (nrButtons == 2)
				{
					if (defaultButton == MessageBoxDefaultButton.Button3) defaultButton = MessageBoxDefaultButton.Button1;
				}
			}
			else
			{
				// Without help, Button3 on a two-button box becomes Button2. On a one-button box
				// it becomes Button1.
				if (nrButtons == 2)
				{
					if (defaultButton == MessageBoxDefaultButton.Button3) defaultButton = MessageBoxDefaultButton.Button2;
				}
				else if (nrButtons == 1)
				{
					if (defaultButton != MessageBoxDefaultButton.Button1) defaultButton = MessageBoxDefaultButton.Button1;
				}
			}

			// Set captions for buttons on MessageBoxEx
			buttonCaptions = getButtonCaptions(buttons2show);

			// Add custom buttons if any are given
			if (extras != null)
			{
				// The progress bar's height is kept as given by the caller. Only its width and
				// position are set by the layout.
				if (extras.ProgressBar != null)
				{
					// Limit the maximum progress bar run time.
					// Note that the progress bar runs _down_ as time decreases...
					progressHeight = extras.ProgressBar.Height;
					// The run time is capped at 86,400,000 ms, or 24 hours, since each 200 ms tick
					// removes 200 from the value.
					if (extras.ProgressBar.Maximum > 86400000)
						extras.ProgressBar.Maximum = 86400000;
				}
				if (extras.CheckBox != null)
				{
					// A non-zero value marks the presence of a checkbox; its height is determined by measureSizes
					checkHeight = 1;
				}
				// Sizes are measured with the font that will actually be used, so text and buttons
				// fit after the extras' font is applied below.
				if (extras.Font != null)
				{
					measureSizes(extras.Font, caption, text, nrButtons, iconHeight, progressHeight,
						ref checkHeight, out margin, out captionWidth, out buttonHeight, out buttonWidth,
						out formHeight, out formWidth, out textHeight, out textWidth);
				}
				else
				{
					measureSizes(msgForm.Font, caption, text, nrButtons, iconHeight, progressHeight,
						ref checkHeight, out margin, out captionWidth, out buttonHeight, out buttonWidth,
						out formHeight, out formWidth, out textHeight, out textWidth);
				}
			}
			else
			{
				// A local zero is passed so measureSizes reserves no checkbox row when no extras
				// are given.
				int checkboxHeight = 0;
				measureSizes(msgForm.Font, caption, text, nrButtons, iconHeight, progressHeight,
					ref checkboxHeight, out margin, out captionWidth, out buttonHeight, out buttonWidth,
					out formHeight, out formWidth, out textHeight, out textWidth);
			}

			// Clear any previously defined buttons
			if (formButtons != null)
			{
				detachFocusHandlers(formButtons);
			}

			// Specify correctly centered position
			formButtons = new Button[nrButtons];
			// Total width of the button row with a margin on both sides and between buttons.
			// Example: 2 buttons 90 wide with margin 12 gives 2*90 + 3*12 = 216.
			int buttonsWidth = nrButtons*buttonWidth + (nrButtons + 1)*margin;
			// The button row is centered when it is narrower than the form. Example: form width
			// 300 and row width 216 give a first x of 12 + 42 = 54.
			if (buttonsWidth < formWidth) iconLeft = margin + (formWidth - buttonsWidth)/2;
			else iconLeft = margin;
			// Buttons sit below the taller of the text and the icon, with two margins above them.
			iconTop = max(textHeight, iconHeight, 0) + 2*margin;

			for (int iter = 0; iter < nrButtons; iter++)
			{
				formButtons[iter] = new Button();
				formButtons[iter].Location = new Point(iconLeft, iconTop);
				formButtons[iter].Name = "button_" + iter.ToString();
				formButtons[iter].RightToLeft = RightToLeft.Inherit;
				formButtons[iter].Size = new Size(buttonWidth, buttonHeight);
				// Tab order starts at 2 because the icon takes 0 and the label takes 1.
				formButtons[iter].TabIndex = 2 + iter;
				formButtons[iter].TabStop = true;

				formButtons[iter].Text = buttonCaptions[iter];
				formButtons[iter].Tag = buttons2show[iter];

				formButtons[iter].UseVisualStyleBackColor = true;
				// Adding a Click event handler makes it possible to return control from the Help button
				formButtons[iter].Click += new EventHandler(button_Click);
				msgForm.Controls.Add(formButtons[iter]);

				// The Cancel button is made the form's CancelButton so that Esc answers Cancel.
				if (formButtons[iter].Tag.Equals("buttonTextCancel"))
					msgForm.CancelButton = formButtons[iter];
				// The x cursor advances by one button width plus one margin for the next button.
				iconLeft += buttonWidth + margin;
			}
			attachFocusHandlers(formButtons);

			#region Set position for icon

			// The text starts after the icon and an extra margin when an icon is present. With no
			// icon it starts at one margin.
			iconLeft = margin + iconWidth;
			if (iconWidth > 0) iconLeft += margin;
			iconTop = margin;

			#endregion

			#region Initialize text

			labelText = new Label();
			// AutoSize is off because the label is sized from measureString, which the form size
			// was also computed from.
			labelText.AutoSize = false;
			labelText.BorderStyle = BorderStyle.None;
			labelText.Location = new Point(iconLeft, iconTop);
			labelText.Name = "labelText";
			labelText.RightToLeft = RightToLeft.Inherit;
			labelText.Size = new Size(textWidth, textHeight);
			labelText.TabIndex = 1;
			labelText.Text = text;
			labelText.TextAlign = ContentAlignment.MiddleLeft;
			msgForm.Controls.Add(labelText);

			// Set checkbox at bottom left (just above the buttons)
			if ((extras != null) && (extras.CheckBox != null))
			{
				iconLeft = margin;
				// The checkbox sits just above the progress bar and one fifth of a margin above
				// it. This matches the extra 0.2*margin added to formHeight in measureSizes.
				iconTop = formHeight - progressHeight - checkHeight - (int) (0.2*margin);
				extras.CheckBox.Location = new Point(iconLeft, iconTop);
				extras.CheckBox.RightToLeft = RightToLeft.Inherit;
				extras.CheckBox.Size = new Size(formWidth - 2*margin, checkHeight);
				msgForm.Controls.Add(extras.CheckBox);
			}

			if ((extras != null) && (extras.ProgressBar != null))
			{
				_progress = extras.ProgressBar;
				iconLeft = margin;
				iconTop = formHeight - progressHeight - (int) (0.2*margin);
				_progress.Location = new Point(iconLeft, iconTop);
				_progress.Size = new Size(formWidth - 2*margin, progressHeight);
				_progress.Minimum = 0;
				// The bar starts full and counts down to Minimum. Each call restarts the
				// countdown, even when the same ProgressBar object is reused.
				_progress.Value = _progress.Maximum;
				msgForm.Controls.Add(_progress);
				// The threading timer fires on a pool thread. timer_Tick marshals the work back to
				// the UI thread before touching controls.
				timer = new System.Threading.Timer(timer_Tick, null, timerInterval, timerInterval);
			}

			#endregion

			// Initialize form
			msgForm.AllowTransparency = true;
			msgForm.AutoScaleDimensions = new SizeF(6F, 13F);
			msgForm.AutoScaleMode = AutoScaleMode.Font;
			msgForm.ClientSize = new Size(formWidth, formHeight);
			msgForm.ControlBox = true;
			// Cleared so that a result left on the reused form by the previous box does not carry
			// over.
			msgForm.DialogResult = DialogResult.None;
			msgForm.FormBorderStyle = FormBorderStyle.FixedDialog;
			msgForm.Icon = null;
			msgForm.MaximizeBox = false;
			msgForm.MinimizeBox = false;
			msgForm.Name = "MessageBoxEx";
			// Layout is mirrored when the current UI culture reads right to left.
			if (Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft)
			{
				msgForm.RightToLeft = RightToLeft.Yes;
				msgForm.RightToLeftLayout = true;
			}
			else
			{
				msgForm.RightToLeft = RightToLeft.No;
				msgForm.RightToLeftLayout = false;
			}
			if (msgForm.RightToLeftLayout)
				msgForm.RightToLeft = RightToLeft.Yes;
			msgForm.ShowIcon = false;
			msgForm.ShowInTaskbar = false;
			msgForm.Text = caption;
			// TopMost and CenterScreen are the defaults. CenterOwner in the extras switches to
			// centering on the parent.
			msgForm.TopMost = true;
			msgForm.StartPosition = FormStartPosition.CenterScreen;

			// When any MessageBoxEx extra's are given, assign them to the currently open form
			if (extras != null)
			{
				// Color.Empty means not set, so the form keeps its current colour. The buttons are
				// recoloured too, since they do not take the form colour after being given
				// UseVisualStyleBackColor.
				if (extras.BackColor != Color.Empty)
				{
					msgForm.BackColor = extras.BackColor;
					for (int iter = 0; iter < nrButtons; iter++)
					{
						formButtons[iter].BackColor = extras.BackColor;
					}
				}
				if (extras.CenterOwner)
				{
					msgForm.StartPosition = FormStartPosition.CenterParent;
				}
				if (extras.Font != null)
				{
					msgForm.Font = extras.Font;
					for (int iter = 0; iter < nrButtons; iter++)
					{
						formButtons[iter].Font = extras.Font;
					}
				}
				if (extras.ForeColor != Color.Empty)
				{
					msgForm.ForeColor = extras.ForeColor;
					for (int iter = 0; iter < nrButtons; iter++)
					{
						formButtons[iter].ForeColor = extras.ForeColor;
					}
				}
				// Values outside 0.0 to 1.0 are ignored, and the opacity from the previous call
				// stays on the shared form.
				if ((extras.Opacity >= 0d) && (extras.Opacity <= 1d))
					msgForm.Opacity = extras.Opacity;
			}

			// Add required handlers
			lock (lockObject)
			{
				// This runs once per process under the lock, because msgForm and its event lists
				// live for the whole process.
				if (attachHandlers)
				{
					msgForm.FormClosing += formClosing;
					msgForm.Activated += formActivated;
					attachHandlers = false;
				}
			}

			// Layout is resumed without forcing a layout pass. The positions were all set by hand
			// above.
			msgForm.ResumeLayout(false);
		}

		private static int max(int x1, int x2, int x3)
		{
			int retVal = x1;
			if (x2 > retVal) retVal = x2;
			if (x3 > retVal) retVal = x3;
			return retVal;
		}

		private static SizeF measureButtons(Font usedFont)
		{
			// Starts at 1 by 1 so that any measured caption replaces it. Only the widest caption
			// decides, and its height comes along with it.
			SizeF retSize = new Size(1, 1);
			SizeF curSize = measureString(Quarovan.Controls.Properties.Resources.buttonTextAbort, usedFont);
			if (curSize.Width > retSize.Width) retSize = curSize;
			curSize = measureString(Quarovan.Controls.Properties.Resources.buttonTextCancel, usedFont);
			if (curSize.Width > retSize.Width) retSize = curSize;
			curSize = measureString(Quarovan.Controls.Properties.Resources.buttonTextIgnore, usedFont);
			if (curSize.Width > retSize.Width) retSize = curSize;
			curSize = measureString(Quarovan.Controls.Properties.Resources.buttonTextNo, usedFont);
			if (curSize.Width > retSize.Width) retSize = curSize;
			curSize = measureString(Quarovan.Controls.Properties.Resources.buttonTextOK, usedFont);
			if (curSize.Width > retSize.Width) retSize = curSize;
			curSize = measureString(Quarovan.Controls.Properties.Resources.buttonTextRetry, usedFont);
			if (curSize.Width > retSize.Width) retSize = curSize;
			curSize = measureString(Quarovan.Controls.Properties.Resources.buttonTextTryAgain, usedFont);
			if (curSize.Width > retSize.Width) retSize = curSize;
			curSize = measureString(Quarovan.Controls.Properties.Resources.buttonTextYes, usedFont);
			if (curSize.Width > retSize.Width) retSize = curSize;
			// Button size is the widest caption scaled for padding. Example: a caption 50 wide and
			// 13 high gives 80 by 22 after truncation.
			retSize = new SizeF((int) (1.6f*retSize.Width), (int) (1.75f*retSize.Height));
			return retSize;
		}

		/// <summary>
		/// Measures the size of the MessageBoxEx.
		/// </summary>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar; if no title is entered, an empty title is displayed.</param>
		/// <param name="usedFont">The font to be used for this MessageBoxEx.</param>
		/// <param name="checkHeight">The standard height of the MessageBoxEx checkBox (for 'Do not show again').</param>
		/// <param name="margin">The standard margin to be used in the form.</param>
		/// <param name="captionWidth">The width of the caption.</param>
		/// <param name="progressHeight">The standard height of the MessageBoxEx progress bar.</param>
		/// <param name="buttonHeight">The height of all buttons.</param>
		/// <param name="buttonWidth">The width of all buttons.</param>
		/// <param name="formHeight">The height of the form.</param>
		/// <param name="formWidth">The width of the form.</param>
		/// <param name="nrButtons">The number of buttons.</param>
		/// <param name="iconSize">The icon size.</param>
		/// <param name="textHeight">Height of the text block.</param>
		/// <param name="textWidth">Wwidth of the text block.</param>
		private static void measureSizes(Font usedFont, string caption, string text, int nrButtons, int iconSize, int progressHeight,
										ref int checkHeight, out int margin, out int captionWidth, out int buttonHeight,
										out int buttonWidth, out int formHeight, out int formWidth, out int textHeight,
										out int textWidth)
		{
			// Determine the size of the caption of the message box
			SizeF size = measureString(caption, usedFont);
			// The caption width only feeds the form width, so a long title widens the box.
			captionWidth = (int) size.Width;
			// Determine the size of the main text in the message box
			size = measureString(text, usedFont);
			textHeight = (int) size.Height;
			textWidth = (int) size.Width;

			// Determine margin
			size = measureString("Ag", usedFont);
			// The margin scales with the font. It is the width of "Ag", about two average
			// characters.
			margin = (int) size.Width;

			// Determine checkbox height, if checkbox exists; otherwise its' height is 0
			if (checkHeight != 0) checkHeight = (int) (1.3*size.Height);

			// Determine dimension button (using the widest button caption)
			size = measureButtons(usedFont);
			buttonWidth = (int) size.Width;
			buttonHeight = (int) size.Height;

			// Form height is dependant on maximum height determined by the
			// heights for: icon, main text and buttons + two margins
			int width = iconSize;
			// The content row is as tall as the taller of icon and text. The variable named width
			// holds that height.
			if (textHeight > iconSize) width = textHeight;
			// Three margins cover the gaps above the text, between text and buttons, and below the
			// buttons. Example: margin 14, text 40, buttons 23, no extras gives 42 + 40 + 23 =
			// 105.
			formHeight = 3*margin + width + buttonHeight + checkHeight + progressHeight;
			if (checkHeight > 0) formHeight += (int) (0.2*margin);
			if (progressHeight > 0) formHeight += (int) (0.2*margin);

			// Form width is dependant on number of buttons and captionWidth
			if (iconSize == 0)
				formWidth = max((margin + nrButtons*(buttonWidth + margin)), (textWidth + 2*margin),
								((int) (1.10*captionWidth)) + 30 + 2*margin);
			else
				formWidth = max(margin + nrButtons*(buttonWidth + margin), iconSize + textWidth + 3*margin,
								((int) (1.10*captionWidth)) + 30 + 2*margin);
		}

		private static SizeF measureString(string text, Font usedFont)
		{
			// The small bitmap only provides a Graphics object. MeasureString is not clipped to
			// its 100 by 20 size.
			Bitmap bitmap = new Bitmap(100, 20);
			Graphics graphics = Graphics.FromImage(bitmap); // Creates a GDI+ drawing surface
			SizeF size = graphics.MeasureString(text, usedFont);
			graphics = null;
			return size;
		}

		/// <summary>
		/// Shows the help page for a keyword, a topic, or a context.
		/// </summary>
		/// <param name="helpFilePath">Path to the help file (in .chm format)</param>
		/// <param name="helpType">HelpNavigator enumerator value, picked from list
		/// <list type="bullet|enumerated">
		/// <item><description>TableOfContents : show the table of contents</description></item>
		/// <item><description>KeywordIndex : show the keyword index</description></item>
		/// <item><description>Find : show the search
		/// (indicate a keyword string(examples: “GetData Method”, “Save Method”,
		/// “Connection Object”) which will then be searched. The user can then
		/// choose which one to look at.</description></item>
		/// <item><description>Topic: show a complete indexed topic, by topic indication when the
		/// keyword is given (examples: “Visible Property”, “Save Method”,
		/// “OpenFileDialog Class”)</description></item>
		/// <item><description>Index: show the index (use keyword to navigate, also by letters)</description></item>
		/// <item><description>TopicId: show complete topic, when a context number is given</description></item>
		/// </list></param>
		/// <param name="keyword">Keyword given. For HelpNavigator values
		/// <list type="bullet|enumerated">
		/// <item><description>TableOfContents</description></item>
		/// <item><description>Find</description></item>
		/// </list>
		/// the keyword will not be used. When used for output of the name of the object that triggered the
		/// call, this parameter can contain this information.</param>
		/// <param name="parameter">An object that triggered the MessageBoxEx, for reference information.</param>
		private static void showHelp(string helpFilePath, HelpNavigator helpType, string keyword, object parameter)
		{
			// Help opens only when the path names an existing file. A null or missing path makes
			// the Help button do nothing.
			if (System.IO.File.Exists(helpFilePath))
			{
				// A keyword takes precedence over the parameter object. Both are passed to
				// Help.ShowHelp together with the chosen navigator.
				if (!string.IsNullOrEmpty(keyword))
					Help.ShowHelp(msgForm, helpFilePath, helpType, keyword);
				else Help.ShowHelp(msgForm, helpFilePath, helpType, parameter);
			}
		}

		private static void timer_Tick(object state)
		{
			// Ticks arrive on a pool thread. The call is reposted to the UI thread, where the
			// second branch runs.
			if (_progress.InvokeRequired)
			{
				timerTickCallback d = new timerTickCallback(timer_Tick);
				_progress.BeginInvoke(d, new object[] {state});
			}
			else
			{
				// The box closes when the next step would drop below Minimum. Example: Maximum
				// 1000 gives values 800, 600, 400, 200, 0, and the tick after that closes it,
				// about 1.2 s in all.
				if ((_progress.Value - timerInterval) < _progress.Minimum)
				{
					// timedOut must be set before Close so formClosing accepts the close and
					// returns the default button's answer.
					timedOut = true;
					msgForm.Close();
				}
				else
				{
					_progress.Value -= timerInterval;
					_progress.Refresh();
				}
				// Pumps pending messages so the repainted bar is shown at once.
				Application.DoEvents();
			}
		}
	}
}
