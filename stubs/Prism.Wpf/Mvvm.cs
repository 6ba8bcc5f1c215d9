// Stand-in for Prism.Mvvm's ViewModelLocator and ViewModelLocationProvider (Prism.Wpf/Prism.Core, not
// served): the AutoWireViewModel attached property finds a view's view model (registered, or by the
// Views -> ViewModels naming rule) and makes it through the container.
using System.ComponentModel;
using System.Globalization;
using System.Windows;

namespace Prism.Mvvm
{
    public static class ViewModelLocator
    {
        public static readonly DependencyProperty AutoWireViewModelProperty =
            DependencyProperty.RegisterAttached("AutoWireViewModel", typeof(bool?), typeof(ViewModelLocator), new PropertyMetadata(null, AutoWireViewModelChanged));

        public static bool? GetAutoWireViewModel(DependencyObject obj) => (bool?)obj.GetValue(AutoWireViewModelProperty);

        public static void SetAutoWireViewModel(DependencyObject obj, bool? value) => obj.SetValue(AutoWireViewModelProperty, value);

        private static void AutoWireViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(d)) return;
            if ((bool?)e.NewValue == true)
                ViewModelLocationProvider.AutoWireViewModelChanged(d, Bind);
        }

        private static void Bind(object view, object viewModel)
        {
            if (view is FrameworkElement element) element.DataContext = viewModel;
        }
    }

    public static class ViewModelLocationProvider
    {
        private static readonly Dictionary<string, Func<object>> Factories = new();
        private static readonly Dictionary<string, Type> TypeFactories = new();
        private static Func<Type, object> _defaultViewModelFactory = type => Activator.CreateInstance(type);
        private static Func<object, Type, object> _defaultViewModelFactoryWithViewParameter;
        private static Func<Type, Type> _defaultViewTypeToViewModelTypeResolver = DefaultViewModelType;

        public static void SetDefaultViewModelFactory(Func<Type, object> viewModelFactory) => _defaultViewModelFactory = viewModelFactory;

        public static void SetDefaultViewModelFactory(Func<object, Type, object> viewModelFactory) => _defaultViewModelFactoryWithViewParameter = viewModelFactory;

        public static void SetDefaultViewTypeToViewModelTypeResolver(Func<Type, Type> viewTypeToViewModelTypeResolver) =>
            _defaultViewTypeToViewModelTypeResolver = viewTypeToViewModelTypeResolver;

        public static void Register(string viewTypeName, Func<object> factory)
        {
            lock (Factories) Factories[viewTypeName] = factory;
        }

        public static void Register<T>(Func<object> factory) => Register(typeof(T).ToString(), factory);

        public static void Register(string viewTypeName, Type viewModelType)
        {
            lock (TypeFactories) TypeFactories[viewTypeName] = viewModelType;
        }

        public static void Register<T, TViewModel>() => Register(typeof(T).ToString(), typeof(TViewModel));

        /// <summary>Makes the view model of the view and hands both to the callback (which sets the DataContext).</summary>
        public static void AutoWireViewModelChanged(object view, Action<object, object> setDataContextCallback)
        {
            var viewKey = view.GetType().ToString();
            Func<object> factory;
            lock (Factories) Factories.TryGetValue(viewKey, out factory);
            var viewModel = factory?.Invoke();
            if (viewModel == null)
            {
                Type viewModelType;
                lock (TypeFactories) TypeFactories.TryGetValue(viewKey, out viewModelType);
                viewModelType ??= _defaultViewTypeToViewModelTypeResolver(view.GetType());
                if (viewModelType == null) return;
                viewModel = _defaultViewModelFactoryWithViewParameter != null
                    ? _defaultViewModelFactoryWithViewParameter(view, viewModelType)
                    : _defaultViewModelFactory(viewModelType);
            }
            setDataContextCallback(view, viewModel);
        }

        // A.Views.XView -> A.ViewModels.XViewModel; A.Views.X -> A.ViewModels.XViewModel.
        private static Type DefaultViewModelType(Type viewType)
        {
            var viewName = viewType.FullName.Replace(".Views.", ".ViewModels.");
            var suffix = viewName.EndsWith("View", StringComparison.Ordinal) ? "Model" : "ViewModel";
            return Type.GetType(string.Format(CultureInfo.InvariantCulture, "{0}{1}, {2}", viewName, suffix, viewType.Assembly.FullName));
        }
    }
}

namespace Prism
{
    using Prism.Mvvm;

    internal static class MvvmHelpers
    {
        /// <summary>Wires a view model to a view that has none and has not turned autowiring off.</summary>
        public static void AutowireViewModel(object viewOrViewModel)
        {
            if (viewOrViewModel is FrameworkElement view && view.DataContext is null && ViewModelLocator.GetAutoWireViewModel(view) is null)
                ViewModelLocator.SetAutoWireViewModel(view, true);
        }

        public static void ViewAndViewModelAction<T>(object view, Action<T> action) where T : class
        {
            if (view is T viewAsT) action(viewAsT);
            // When a view is its own DataContext, this stub runs the action once, whereas Prism's
            // helper runs it for the view and then again for the same object as its view model.
            if (view is FrameworkElement { DataContext: T viewModelAsT } && !ReferenceEquals(viewModelAsT, view)) action(viewModelAsT);
        }

        public static T GetImplementerFromViewOrViewModel<T>(object view) where T : class =>
            view as T ?? (view as FrameworkElement)?.DataContext as T;
    }
}
