// Stand-in for Caliburn.Micro 1.x (WPF; not served): the bootstrapper, which starts the framework inside the
// WPF application: configures the container (IoC), hooks the application's start, exit and unhandled
// exceptions, and shows the root view model in a window.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;

namespace Caliburn.Micro
{
    public class Bootstrapper
    {
        /// <summary>Created as an application resource; starts right away.</summary>
        public Bootstrapper()
        {
            Start();
        }

        protected System.Windows.Application Application { get; set; }

        protected virtual void Start()
        {
            StartRuntime();
        }

        /// <summary>Takes the UI dispatcher and the assemblies, hooks the application, configures and fills IoC.</summary>
        protected virtual void StartRuntime()
        {
            Execute.InitializeWithDispatcher();
            AssemblySource.Instance.AddRange(SelectAssemblies());

            Application = System.Windows.Application.Current;
            PrepareApplication();

            Configure();
            IoC.GetInstance = GetInstance;
            IoC.GetAllInstances = GetAllInstances;
            IoC.BuildUp = BuildUp;
        }

        protected virtual void PrepareApplication()
        {
            Application.Startup += OnStartup;
            Application.DispatcherUnhandledException += OnUnhandledException;
            Application.Exit += OnExit;
        }

        /// <summary>The assemblies views and view models are found in: the application's own.</summary>
        protected virtual IEnumerable<Assembly> SelectAssemblies()
        {
            return new[] { GetType().Assembly };
        }

        protected virtual void Configure()
        {
        }

        protected virtual object GetInstance(Type service, string key)
        {
            return Activator.CreateInstance(service);
        }

        protected virtual IEnumerable<object> GetAllInstances(Type service)
        {
            return new[] { Activator.CreateInstance(service) };
        }

        protected virtual void BuildUp(object instance)
        {
        }

        protected virtual void OnStartup(object sender, StartupEventArgs e)
        {
        }

        protected virtual void OnExit(object sender, EventArgs e)
        {
        }

        protected virtual void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
        }

        /// <summary>Shows the view model of that type (from IoC) in a window through the IWindowManager.</summary>
        protected void DisplayRootViewFor(Type viewModelType)
        {
            IoC.Get<IWindowManager>().ShowWindow(IoC.GetInstance(viewModelType, null));
        }
    }

    /// <summary>A bootstrapper that shows a TRootModel when the application starts.</summary>
    public class Bootstrapper<TRootModel> : Bootstrapper
    {
        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            DisplayRootViewFor(typeof(TRootModel));
        }
    }
}
