/*
 * Wraps a single TelemetryBaseStationEditViewModel as the child of an edit conductor and forwards
 * each IBaseStationEditViewModel call to every child that implements that interface. Construction
 * adds the child and points its Navigator back at this conductor, so the child's back and accept
 * actions reach it. It then optionally loads data and only after that activates the child.
 * ApplyData funnels into SaveData, so accepting the edit makes the child send its rename commands.
 */
#region Usings
using System.Linq;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.ViewModels.Telemetry;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.A2.Core.Telemetry;
#endregion //Usings

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public class TelemetryBaseStationEditConductor : TelemetryEditChildViewModel, IBaseStationEditViewModel, INavigationChild
    {
        #region Constructor

        [ImportingConstructor]
        public TelemetryBaseStationEditConductor(IServiceLocator serviceLocator, ITelemetryService telemetryService)
            : base(serviceLocator, telemetryService)
        {
            Items.Add(new TelemetryBaseStationEditViewModel(serviceLocator, telemetryService));
            Items.OfType<INavigationChild>().ForEach(item => item.Navigator = this);
            ActivateItem(Items[0]);
        }

        /// <summary>
        /// Used when an edit is requested for a known base station. SetData runs before
        /// ActivateItem so that the child's activation refresh already sees the loaded names.
        /// </summary>
        public TelemetryBaseStationEditConductor(IServiceLocator serviceLocator, ITelemetryService telemetryService, AlphaService.Telemetry.Devices.IBaseStation baseStation, string baseStationName, string originalComputerName, string computerName)
            : base(serviceLocator, telemetryService)
        {
            Items.Add(new TelemetryBaseStationEditViewModel(serviceLocator, telemetryService));
            Items.OfType<INavigationChild>().ForEach(item => item.Navigator = this);
            SetData(baseStation, originalComputerName, computerName, baseStationName);
            ActivateItem(Items[0]);
        }

        #endregion

        #region INavigationChild Members

        public bool IsEditingExistingData => true;

        public bool CanNavigateTo
        {
            get { return true; }
        }

        public INavigationConductor Navigator { get; set; }

        #endregion

        #region IBaseStationEditViewModel Members

        public void SetData(AlphaService.Telemetry.Devices.IBaseStation baseStation, string originalComputerName, string currentComputerName, string currentBaseStationName)
        {
            Items.OfType<IBaseStationEditViewModel>().ForEach(item => item.SetData(baseStation, originalComputerName, currentComputerName, currentBaseStationName));
        }

        /// <summary>
        /// Each child may write into the same baseStation instance. That same reference is
        /// returned, so the caller gets the accumulated result.
        /// </summary>
        public AlphaService.Telemetry.Devices.IBaseStation GetData(AlphaService.Telemetry.Devices.IBaseStation baseStation)
        {
            Items.OfType<IBaseStationEditViewModel>().ForEach(item => item.GetData(baseStation));
            return baseStation;
        }

        public void SaveData()
        {
            Items.OfType<IBaseStationEditViewModel>().ForEach(item => item.SaveData());
        }

        public void ApplyData()
        {
            SaveData();
        }

        #endregion IBaseStationEditViewModel Members

    }
}
