// Stand-in for Prism.Wpf's ViewModelLocator (Prism is not served by the registry here): a view
// X in namespace "N.Views" gets a "N.ViewModels.XViewModel", built through the container, as its
// DataContext.
using System;
using System.Windows;
using Prism.Ioc;

namespace Prism.Mvvm
{
    public static class ViewModelLocator
    {
        public static readonly DependencyProperty AutoWireViewModelProperty = DependencyProperty.RegisterAttached(
            "AutoWireViewModel", typeof(bool?), typeof(ViewModelLocator), new PropertyMetadata(null, AutoWireViewModelChanged));

        public static void SetAutoWireViewModel(DependencyObject obj, bool? value) => obj.SetValue(AutoWireViewModelProperty, value);

        private static void AutoWireViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool?)e.NewValue != true || d is not FrameworkElement view) return;
            Type viewType = view.GetType();
            string viewModelName = viewType.FullName.Replace(".Views.", ".ViewModels.") + "ViewModel";
            Type viewModelType = viewType.Assembly.GetType(viewModelName)
                ?? throw new InvalidOperationException("failed to AutoWire " + viewType.FullName + ": no " + viewModelName);
            view.DataContext = ContainerLocator.Container.Resolve(viewModelType);
        }
    }
}
