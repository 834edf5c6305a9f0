// Stand-in for the MaterialDesignThemes.Wpf assembly: only the members this program uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace MaterialDesignThemes.Wpf
{
    public delegate void DialogOpenedEventHandler(object sender, DialogOpenedEventArgs eventArgs);

    public delegate void DialogClosingEventHandler(object sender, DialogClosingEventArgs eventArgs);

    /// <summary>
    /// The library's opened args give the handler the open dialog's session. These args carry
    /// nothing.
    /// </summary>
    public class DialogOpenedEventArgs : EventArgs
    {
    }

    public class DialogClosingEventArgs : EventArgs
    {
        public DialogClosingEventArgs(object parameter)
        {
            Parameter = parameter;
        }

        /// <summary>The CommandParameter of the CloseDialogCommand that closed the dialog (null for a click away).</summary>
        public object Parameter { get; }
    }

    /// <summary>
    /// Shows a dialog in a popup over its own Content. The dialog is opened with <see cref="Show"/> by
    /// Identifier and closed with <see cref="CloseDialogCommand"/> from inside the dialog, or by
    /// clicking the dim overlay when CloseOnClickAway is true.
    /// </summary>
    [TemplatePart(Name = OverlayPartName, Type = typeof(UIElement))]
    [TemplatePart(Name = PopupPartName, Type = typeof(Popup))]
    [TemplatePart(Name = DialogPartName, Type = typeof(UIElement))]
    [TemplatePart(Name = DialogContentPartName, Type = typeof(ContentPresenter))]
    public class DialogHost : ContentControl
    {
        private const string OverlayPartName = "PART_Overlay";
        private const string PopupPartName = "PART_Popup";
        private const string DialogPartName = "PART_Dialog";
        private const string DialogContentPartName = "PART_DialogContent";

        /// <summary>Hosts currently loaded, in the order they were loaded.</summary>
        private static readonly List<DialogHost> LoadedInstances = new List<DialogHost>();

        public static readonly RoutedCommand CloseDialogCommand = new RoutedCommand("CloseDialog", typeof(DialogHost));

        public static readonly DependencyProperty IdentifierProperty = DependencyProperty.Register(
            nameof(Identifier), typeof(object), typeof(DialogHost), new PropertyMetadata(null));

        public static readonly DependencyProperty CloseOnClickAwayProperty = DependencyProperty.Register(
            nameof(CloseOnClickAway), typeof(bool), typeof(DialogHost), new PropertyMetadata(false));

        public static readonly DependencyProperty DialogContentTemplateProperty = DependencyProperty.Register(
            nameof(DialogContentTemplate), typeof(DataTemplate), typeof(DialogHost), new PropertyMetadata(null));

        private UIElement _overlay;
        private Popup _popup;
        private UIElement _dialog;
        private ContentPresenter _dialogContent;
        /// <summary>
        /// The library exposes the open state as the IsOpen dependency property, which can be
        /// bound, or set to open the dialog. Here it is private, and only Show opens a dialog.
        /// </summary>
        private bool _isOpen;
        private object _openContent;
        private TaskCompletionSource<object> _closed;

        static DialogHost()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DialogHost), new FrameworkPropertyMetadata(typeof(DialogHost)));
        }

        public DialogHost()
        {
            Loaded += (s, e) =>
            {
                if (!LoadedInstances.Contains(this))
                {
                    LoadedInstances.Add(this);
                }
            };
            Unloaded += (s, e) => LoadedInstances.Remove(this);
            CommandBindings.Add(new CommandBinding(CloseDialogCommand, (s, e) => Close(e.Parameter)));
        }

        public object Identifier
        {
            get => GetValue(IdentifierProperty);
            set => SetValue(IdentifierProperty, value);
        }

        public bool CloseOnClickAway
        {
            get => (bool)GetValue(CloseOnClickAwayProperty);
            set => SetValue(CloseOnClickAwayProperty, value);
        }

        /// <summary>Template for the dialog content. When null the content's own (implicit) template is used.</summary>
        public DataTemplate DialogContentTemplate
        {
            get => (DataTemplate)GetValue(DialogContentTemplateProperty);
            set => SetValue(DialogContentTemplateProperty, value);
        }

        public event DialogOpenedEventHandler DialogOpened;

        public event DialogClosingEventHandler DialogClosing;

        /// <summary>
        /// Shows content in the loaded DialogHost whose Identifier equals dialogIdentifier. The task
        /// completes with the close parameter when the dialog closes.
        /// </summary>
        public static Task<object> Show(object content, object dialogIdentifier)
        {
            List<DialogHost> matches = LoadedInstances.Where(h => Equals(h.Identifier, dialogIdentifier)).ToList();
            // When no host matches, this throws, as the library does. When several hosts match,
            // the library throws an InvalidOperationException, but here one host is chosen by the
            // rule that follows.
            if (matches.Count == 0)
            {
                throw new InvalidOperationException("No loaded DialogHost has an Identifier matching '" + dialogIdentifier + "'.");
            }

            // Several windows may hold a host with the same Identifier: the active window wins,
            // otherwise the host loaded last.
            DialogHost host = matches.LastOrDefault(h => Window.GetWindow(h)?.IsActive == true) ?? matches[matches.Count - 1];
            return host.Open(content);
        }

        public override void OnApplyTemplate()
        {
            if (_overlay != null)
            {
                _overlay.MouseLeftButtonUp -= Overlay_MouseLeftButtonUp;
            }

            base.OnApplyTemplate();
            _overlay = GetTemplateChild(OverlayPartName) as UIElement;
            _popup = GetTemplateChild(PopupPartName) as Popup;
            _dialog = GetTemplateChild(DialogPartName) as UIElement;
            _dialogContent = GetTemplateChild(DialogContentPartName) as ContentPresenter;
            if (_overlay != null)
            {
                _overlay.MouseLeftButtonUp += Overlay_MouseLeftButtonUp;
            }

            UpdateParts();
        }

        private Task<object> Open(object content)
        {
            if (_isOpen)
            {
                throw new InvalidOperationException("DialogHost '" + Identifier + "' is already open.");
            }

            ApplyTemplate();
            _isOpen = true;
            _openContent = content;
            _closed = new TaskCompletionSource<object>();
            UpdateParts();

            DialogOpened?.Invoke(this, new DialogOpenedEventArgs());

            // Put keyboard focus on the first focusable element of the dialog once it is laid out.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
            {
                if (_isOpen && _dialog != null)
                {
                    _dialog.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                }
            }));

            return _closed.Task;
        }

        private void Close(object parameter)
        {
            if (!_isOpen)
            {
                return;
            }

            // Handlers cannot stop the close here. In the library, a DialogClosing handler can
            // call Cancel on its args to keep the dialog open.
            DialogClosing?.Invoke(this, new DialogClosingEventArgs(parameter));

            _isOpen = false;
            _openContent = null;
            UpdateParts();

            TaskCompletionSource<object> closed = _closed;
            _closed = null;
            closed?.TrySetResult(parameter);
        }

        private void Overlay_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (CloseOnClickAway)
            {
                // The library closes with its CloseOnClickAwayParameter value here. This stub has
                // no such property, so a click away always closes with null.
                Close(null);
            }
        }

        private void UpdateParts()
        {
            Visibility visibility = _isOpen ? Visibility.Visible : Visibility.Collapsed;
            if (_overlay != null)
            {
                _overlay.Visibility = visibility;
            }

            if (_dialog != null)
            {
                _dialog.Visibility = visibility;
            }

            if (_dialogContent != null)
            {
                _dialogContent.Content = _openContent;
            }

            if (_popup != null)
            {
                _popup.IsOpen = _isOpen;
            }
        }
    }
}
