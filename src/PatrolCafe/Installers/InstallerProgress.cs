/*
 * Registers player progress with the Zenject container. Each listed progress part comes from
 * ProgressReader.ReadProgress, not from a constructor, and is bound both as its own type and as
 * IProgressPart, so the parts can also be injected together as a collection. For girls, rooms,
 * magic items and machines, the public progress interface resolves to a WithTemp class instead of
 * the part read from storage. Next to each of these, a temp-progress class is bound both as
 * ITempProgress and as its own type.
 */
using System;
using PatrolCafe.PlayerProgress;
using Zenject;

namespace PatrolCafe.Installers
{
    public class InstallerProgress : Installer<InstallerProgress>
    {
        public override void InstallBindings()
        {
            Container
                .Bind<Progress>()
                .AsSingle();

            // AsSingle makes all three contracts share one Money instance, which is read from
            // ProgressReader the first time any of them is resolved.
            Container
                .Bind<IProgressPart, IMoney, Money>()
                .To<Money>()
                .FromMethod(_ => GetProgressPart<Money>())
                .AsSingle();

            Container
               .Bind<IProgressPart, IQuestsProgress, QuestsProgress>()
               .To<QuestsProgress>()
               .FromMethod(_ => GetProgressPart<QuestsProgress>())
               .AsSingle();

            // These follow the Money pattern but bind only IProgressPart and the concrete type,
            // with no extra interface.
            BindProgressPart<GirlsProgress>();
            BindProgressPart<RoomsProgress>();
            BindProgressPart<MagicItemsProgress>();
            BindProgressPart<MagicProgress>();
            BindProgressPart<MagicIngredientsProgress>();
            BindProgressPart<ClothesProgress>();
            BindProgressPart<MachinesProgress>();
            BindProgressPart<GameSettings>();
            BindProgressPart<DynamicTutorialsProgress>();
            BindProgressPart<UserRaitingRequestProgress>();

            // IGirlsProgress resolves to the wrapper; the GirlsProgress read from storage can
            // still be injected by its concrete type.
            Container
                .Bind<IGirlsProgress>()
                .To<GirlsProgressWithTemp>()
                .AsSingle();

            Container
                .Bind<ITempProgress, GirlsTempProgress>()
                .To<GirlsTempProgress>()
                .AsSingle();

            Container
                .Bind<IRoomsProgress>()
                .To<RoomsProgressWithTemp>()
                .AsSingle();

            Container
                .Bind<ITempProgress, RoomsTempProgress>()
                .To<RoomsTempProgress>()
                .AsSingle();


            Container
              .Bind<IMagicItemsProgress>()
              .To<MagicItemsProgressWithTemp>()
              .AsSingle();

            Container
                .Bind<ITempProgress, MagicItemsTempProgress>()
                .To<MagicItemsTempProgress>()
                .AsSingle();
            
            Container
                .Bind<IMachinesProgress>()
                .To<MachinesProgressWithTemp>()
                .AsSingle();

            Container
                .Bind<ITempProgress, MachinesTempProgress>()
                .To<MachinesTempProgress>()
                .AsSingle();


        }

        /// <summary>
        /// Wraps the binding pattern shared by most parts; AsSingle caches the result, so each part
        /// is read at most once per container.
        /// </summary>
        private void BindProgressPart<TProgress>() where TProgress : IProgressPart, new()
        {
            Container
                .Bind<IProgressPart, TProgress>()
                .To<TProgress>()
                .FromMethod(_ => GetProgressPart<TProgress>())
                .AsSingle();
        }

        /// <summary>
        /// The container never builds a part itself; every instance comes from the static reader.
        /// </summary>
        private T GetProgressPart<T>() where T : IProgressPart, new()
        {
            return ProgressReader.ReadProgress<T>();
        }

    }
}
