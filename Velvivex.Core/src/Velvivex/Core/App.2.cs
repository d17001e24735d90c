/*
 * Registers every creatable type whose name ends in "Service" as a lazy singleton under its
 * interfaces, then makes SplashViewModel the first screen shown.
 */
using velvivex.core.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.IoC;

namespace velvivex.core
{
    public class App : MvxApplication
    {
        public override void Initialize()

        {
            // Register services
            this.CreatableTypes()
            .EndingWith("Service")
            .AsInterfaces()
            .RegisterAsLazySingleton();

            RegisterNavigationServiceAppStart<SplashViewModel>();

        }
    }
}
