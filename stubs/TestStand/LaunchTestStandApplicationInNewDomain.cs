// Stand-in for TestStand's Utility assembly (NationalInstruments.TestStand.Utility): runs an
// entry point in a new application domain and reports its failure through a callback.

#region Using Directives

using System;

#endregion Using Directives

namespace NationalInstruments.TestStand.Utility
{
    public class LaunchTestStandApplicationInNewDomain
    {
        public delegate void MainEntryPointDelegateWithArgs(string[] args);
        public delegate void DisplayErrorMessageDelegate(string caption, string message);

        /// <summary>
        /// Runs mainEntryPoint(args) in a new domain named applicationName and unloads the domain
        /// afterwards. An exception's message goes to displayErrorMessage in the calling domain.
        /// parseArgs is accepted for the callers' sake and not used.
        /// </summary>
        public static void LaunchProtected(MainEntryPointDelegateWithArgs mainEntryPoint, string[] args, string applicationName, DisplayErrorMessageDelegate displayErrorMessage, bool parseArgs)
        {
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
            AppDomain domain = AppDomain.CreateDomain(applicationName, null, setup);
            try
            {
                domain.SetData("mainEntryPoint", mainEntryPoint);
                domain.SetData("args", args);
                domain.DoCallBack(RunMainEntryPoint);
            }
            catch (Exception e)
            {
                displayErrorMessage(applicationName, e.Message);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void RunMainEntryPoint()
        {
            MainEntryPointDelegateWithArgs mainEntryPoint = (MainEntryPointDelegateWithArgs)AppDomain.CurrentDomain.GetData("mainEntryPoint");
            mainEntryPoint((string[])AppDomain.CurrentDomain.GetData("args"));
        }
    }
}
