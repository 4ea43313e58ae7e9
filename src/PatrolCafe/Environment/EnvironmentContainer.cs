/*
 * Keeps track of which environment is active. Switching activates that environment's model,
 * selects the matching playlist and switches to the matching camera. CheckSoundToggling, called
 * separately, mutes and unmutes the MasterAudio buses for the cafe and kitchen 3D sound effects to
 * match. Two overloads select the environment, one by enum and one by model instance.
 */
namespace PatrolCafe.Environment
{
    using Camera;
    using DarkTonic.MasterAudio;
    using PatrolCafe.Audio;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class EnvironmentContainer
    {
        /// <summary>
        /// MasterAudio bus names used by CheckSoundToggling.
        /// </summary>
        private const string CafeSfxBusName = "3dSfx";
        private const string KitchenSfxBusName = "Kitchen_3dSfx";

        private readonly CamerasContainer _camerasContainer;
        private readonly PlaylistModel _playlistModel;

        /// <summary>
        /// Null until the first SetActiveEnvironment call. ActiveEnvironmentType reports None for
        /// that state.
        /// </summary>
        private IEnvironmentModel _activeEnvironment;
        /// <summary>
        /// Environment whose sound buses were last applied. Used to skip repeat work.
        /// </summary>
        private Environments _currentEnvironment;

        private readonly List<IEnvironmentModel> _environments;

        public EnvironmentContainer(List<IEnvironmentModel> environments, CamerasContainer camerasContainer, PlaylistModel playlistModel)
        {
            _camerasContainer = camerasContainer;
            _playlistModel = playlistModel;

            _environments = environments;
        }

        public IEnvironmentModel ActiveEnvironment
        {
            get
            {
                return _activeEnvironment;
            }
            private set
            {
                // The previous environment is deactivated before the new one is activated, so only
                // one stays active.
                if (_activeEnvironment != null)
                {
                    _activeEnvironment.SetActive(false);
                }

                _activeEnvironment = value;
                _activeEnvironment.SetActive(true);
                _playlistModel.SetPlaylistForEnvironment(_activeEnvironment.EnvironmentType);
            }
        }

        public Environments ActiveEnvironmentType
        {
            get { return _activeEnvironment == null ? Environments.None : _activeEnvironment.EnvironmentType; }
        }

        public void SetActiveEnvironment(Environments type)
        {
            // None cannot be activated. It is logged and nothing changes.
            if (type == Environments.None)
            {
                UnityEngine.Debug.LogErrorFormat("Can't set active environment of type {0}", Environments.None);
                return;
            }

            // First throws InvalidOperationException if no environment in the list has this type.
            ActiveEnvironment = _environments.First(e => e.EnvironmentType == type);

            _camerasContainer.SetActiveCameraOfType(type.EnvironmentToCameraType());
        }

        public void CheckSoundToggling()
        {
            // When the mixer is muted, nothing is done and _currentEnvironment is not updated. The
            // next unmuted call then still applies the change.
            if (MasterAudio.MixerMuted)
            {
                return;
            }

            // Buses are toggled only when the environment has changed since the last applied call.
            if (_currentEnvironment == ActiveEnvironment.EnvironmentType)
            {
                return;
            }
            
            _currentEnvironment = ActiveEnvironment.EnvironmentType;

            // Types other than Cafe and Kitchen update _currentEnvironment but leave the buses as
            // they are.
            switch (ActiveEnvironment.EnvironmentType)
            {
                case Environments.Cafe:
                    MasterAudio.MuteBus(KitchenSfxBusName);
                    MasterAudio.UnmuteBus(CafeSfxBusName, true);
                    break;

                case Environments.Kitchen:
                    MasterAudio.UnmuteBus(KitchenSfxBusName, true);
                    MasterAudio.MuteBus(CafeSfxBusName);
                    break;
            }
        }

        public void SetActiveEnvironment(IEnvironmentModel environment)
        {
            ActiveEnvironment = environment;

            _camerasContainer.SetActiveCameraOfType(environment.EnvironmentType.EnvironmentToCameraType());
        }
    }

    public static class EnvironmentExtensions
    {
        /// <summary>
        /// Maps None, Cafe and Kitchen to the camera type of the same name. Any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static Camera.CameraTypes EnvironmentToCameraType(this Environments environment)
        {
            switch (environment)
            {
                case Environments.None:
                    return Camera.CameraTypes.None;
                case Environments.Cafe:
                    return Camera.CameraTypes.Cafe;
                case Environments.Kitchen:
                    return Camera.CameraTypes.Kitchen;
                default:
                    throw new System.ArgumentOutOfRangeException("envType", environment, null);
            }
        }
    }
}
