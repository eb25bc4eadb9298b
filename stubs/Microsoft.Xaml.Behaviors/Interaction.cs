// Stand-in for Microsoft.Xaml.Behaviors.Wpf (not served by the registry here): event-to-command
// triggers for the views. <b:Interaction.Triggers> holds EventTriggers; when the named event of
// the element fires, each InvokeCommandAction runs its Command with its CommandParameter, or with
// the event args when PassEventArgsToCommand is set. All are Freezables in the element's
// inheritance context, so bindings resolve against the element's DataContext.
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors")]
[assembly: XmlnsPrefix("http://schemas.microsoft.com/xaml/behaviors", "b")]

namespace Microsoft.Xaml.Behaviors
{
    public static class Interaction
    {
        // Registered under another name so that XAML reaches the collection through GetTriggers.
        private static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached(
            "ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new PropertyMetadata(null));

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            var triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection { AssociatedObject = obj };
                obj.SetValue(TriggersProperty, triggers);
            }
            return triggers;
        }
    }

    public sealed class TriggerCollection : FreezableCollection<EventTrigger>
    {
        public TriggerCollection() => ((INotifyCollectionChanged)this).CollectionChanged += OnChanged;

        internal DependencyObject AssociatedObject { get; set; }

        private void OnChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null) foreach (EventTrigger t in e.OldItems) t.Attach(null);
            if (e.NewItems != null) foreach (EventTrigger t in e.NewItems) t.Attach(AssociatedObject);
        }

        protected override Freezable CreateInstanceCore() => new TriggerCollection();
    }

    /// <summary>
    /// This stub always listens on the element that holds the triggers, while the library's
    /// EventTrigger can also listen on another object through SourceObject or SourceName.
    /// </summary>
    [ContentProperty(nameof(Actions))]
    public class EventTrigger : Freezable
    {
        public static readonly DependencyProperty EventNameProperty = DependencyProperty.Register(
            nameof(EventName), typeof(string), typeof(EventTrigger), new PropertyMetadata(null, (d, e) => ((EventTrigger)d).Hook()));

        private static readonly DependencyPropertyKey ActionsPropertyKey = DependencyProperty.RegisterReadOnly(
            nameof(Actions), typeof(FreezableCollection<InvokeCommandAction>), typeof(EventTrigger), new PropertyMetadata(null));

        private DependencyObject _source, _hooked;
        private EventInfo _event;
        private Delegate _handler;

        public EventTrigger() => SetValue(ActionsPropertyKey, new FreezableCollection<InvokeCommandAction>());

        public string EventName { get => (string)GetValue(EventNameProperty); set => SetValue(EventNameProperty, value); }

        /// <summary>
        /// This collection takes only InvokeCommandAction, while the library's trigger Actions
        /// accept any TriggerAction.
        /// </summary>
        public FreezableCollection<InvokeCommandAction> Actions => (FreezableCollection<InvokeCommandAction>)GetValue(ActionsPropertyKey.DependencyProperty);

        internal void Attach(DependencyObject source)
        {
            _source = source;
            Hook();
        }

        private void Hook()
        {
            _event?.RemoveEventHandler(_hooked, _handler);
            _event = null;
            if (_source == null || string.IsNullOrEmpty(EventName)) return;
            _event = _source.GetType().GetEvent(EventName)
                ?? throw new ArgumentException($"{_source.GetType().Name} has no event named {EventName}.");
            // Property-change events (IsVisibleChanged, ...) carry a struct, not EventArgs.
            string handler = _event.EventHandlerType == typeof(DependencyPropertyChangedEventHandler) ? nameof(OnPropertyEvent) : nameof(OnEvent);
            _handler = Delegate.CreateDelegate(_event.EventHandlerType, this, typeof(EventTrigger).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance));
            _event.AddEventHandler(_hooked = _source, _handler);
        }

        private void OnEvent(object sender, EventArgs args)
        {
            foreach (InvokeCommandAction action in Actions) action.Invoke(args);
        }

        private void OnPropertyEvent(object sender, DependencyPropertyChangedEventArgs args) => OnEvent(sender, EventArgs.Empty);

        protected override Freezable CreateInstanceCore() => new EventTrigger();
    }

    public class InvokeCommandAction : Freezable
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            nameof(Command), typeof(ICommand), typeof(InvokeCommandAction));

        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(
            nameof(CommandParameter), typeof(object), typeof(InvokeCommandAction));

        public static readonly DependencyProperty PassEventArgsToCommandProperty = DependencyProperty.Register(
            nameof(PassEventArgsToCommand), typeof(bool), typeof(InvokeCommandAction), new PropertyMetadata(false));

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        public bool PassEventArgsToCommand { get => (bool)GetValue(PassEventArgsToCommandProperty); set => SetValue(PassEventArgsToCommandProperty, value); }

        internal void Invoke(EventArgs args)
        {
            ICommand command = Command;
            if (command == null) return;
            bool hasParameter = ReadLocalValue(CommandParameterProperty) != DependencyProperty.UnsetValue;
            object parameter = hasParameter ? CommandParameter : PassEventArgsToCommand ? args : null;
            if (command.CanExecute(parameter)) command.Execute(parameter);
        }

        protected override Freezable CreateInstanceCore() => new InvokeCommandAction();
    }
}
