/*
 * Makes SimpleIoc the CommonServiceLocator provider and registers the EULA and updater view
 * models, so views bound to the properties below get them from the container. SimpleIoc returns
 * one cached instance per type, so each property always hands back the same view model.
 */
namespace GX2FleetFTPUpdateMVVMUtility.ViewModel
{
    using GalaSoft.MvvmLight.Ioc;

    using CommonServiceLocator;

    public class ViewModelLocator
    {
        public ViewModelLocator()
        {
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);
            SimpleIoc.Default.Register<EulaViewModel>();
            SimpleIoc.Default.Register<GX2FtpUpdateViewModel>();
        }

        public GX2FtpUpdateViewModel GX2FtpUpdateViewModel
        {
            get
            {
                return ServiceLocator.Current.GetInstance<GX2FtpUpdateViewModel>();
            }
        }

        public EulaViewModel EulaVM
        {
            get
            {
                return ServiceLocator.Current.GetInstance<EulaViewModel>();
            }
        }

        public static void Cleanup()
        {
        }
    }
}
