/*
 * Sets up the application. The constructor hooks the startup, exit and unhandled-exception
 * handlers, loads the stored high score and caps the frame rate; startup then shows a PageSwitcher
 * as the root visual.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Browser;

namespace GuruguruEirin
{
    public partial class App : Application
    {

        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;
            //ãƒã‚¤ã‚¹ã‚³ã‚¢ã®èª­ã¿è¾¼ã¿
            GuruguruEirin.HighScore.ReadHighScore();
            // GameScreen's clock subtracts 100 hundredths every 60 frames, so it only matches real
            // time at this rate.
            base.Host.Settings.MaxFrameRate = 60;
            InitializeComponent();
        }
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new PageSwitcher();
        }

        private void Application_Exit(object sender, EventArgs e)
        {

        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (!System.Diagnostics.Debugger.IsAttached)
            {
                // This will allow us to gracefully handle the error instead of crashing the app
                e.Handled = true;
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }
        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            // Any failure while building or sending the report is swallowed, so the error handler
            // itself cannot throw.
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Double quotes and CRLF pairs would end or break the JavaScript string literal
                // below, so they become apostrophes and a literal \n.
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", @"\n");
                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight 2 Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
