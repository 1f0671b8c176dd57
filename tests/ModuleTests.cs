/*
 * Checks that the module's RegisterTypes binds the control model interface to
 * AutoOverclockingControlModel as one shared instance, whether it is resolved directly or injected
 * through a constructor.
 */
namespace IXVEVO.Valvara.AutoOverclockingModule.Tests
{
    using IXVEVO.Valvara.AutoOverclockingModule.Models;
    using Prism.Ioc;
    using Xunit;

    public class ModuleTests
    {
        /// <summary>
        /// Builds through the container's constructor injection, as the view models are built.
        /// </summary>
        public class ModelUser
        {
            public ModelUser(IAutoOverclockingControlModel model)
            {
                Model = model;
            }

            public IAutoOverclockingControlModel Model { get; }
        }

        [Fact]
        public void RegisterTypes_GivesEveryUserOneModel()
        {
            var container = new PrismContainer();
            new AutoOverclockingModule().RegisterTypes(container);

            var model = container.Resolve<IAutoOverclockingControlModel>();

            Assert.IsType<AutoOverclockingControlModel>(model);
            Assert.Same(model, container.Resolve<IAutoOverclockingControlModel>());
            // ModelUser is built anew on each resolve, so these two lines compare the model
            // injected into two separate constructor calls.
            Assert.Same(model, container.Resolve<ModelUser>().Model);
            Assert.Same(model, container.Resolve<ModelUser>().Model);
        }
    }
}
