/*
 * Mixer-machine tuning values (ingredient spawning, velocity ranges, divider limits, in-a-row
 * caps, gravity and liquid speeds) plus a per-ingredient list of icon and gradient data. Both
 * lookups scan that list for the first entry with a matching id and throw NullReferenceException
 * when none exists.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using PatrolCafe.Machines.Mixer;
using UnityEngine;
using UnityEngine.Serialization;

namespace PatrolCafe.Config {
    [Serializable]
    public class GravitySettings {
        public Vector3 Gravity;
    }
    
    public class ConfigMixer : BaseMachineConfig {
        public int IngredientVariants = 2;
        public float VelocityHorizontalMin;
        public float VelocityHorizontalMax;
        public Vector3 VelocityAngularMin;
        public Vector3 VelocityAngularMax;

        public float Sensitivity = 1f;

        /// <summary>
        /// Keeps values saved under the old name IngredientSpawnFrequency when the asset is loaded.
        /// </summary>
        [FormerlySerializedAs("IngredientSpawnFrequency")]
        public float IngredientSpawnInterval = 1f;
        public float DeviderVelocityMax = 0.1f;
        public float IngredientDrag;
        public float IngredientDragAngular;
        public int CorrectIngredientForWinCount;
        public int SameIngredientInARowCountMax;
        public int SameSideInARowCountMax;
        public float DividerAngleMax;
        public float IngredientDropLatency;

        public GravitySettings GravitySettings = new GravitySettings();

        public float LiquidAtWorkingSpeed = 2f;
        public float LiquidNormalSpeed = 1f;
        public float LiquidSpeedStep = 0.2f;

        public List<MixerIngredientData> IngredientData = new List<MixerIngredientData>();

        public Sprite GetIconByIngredientId(IngredientId id)
        {
            var data = IngredientData.FirstOrDefault(x => x.IngredientId == id);
            if (data == null)
                throw new NullReferenceException($"There is no data for ingredient {id.ToString()} in Mixer config.");
            // The sprite must also be assigned; a matching entry without one throws as well.
            if (data.Icon == null)
                throw new NullReferenceException($"Sprite for ingredient {id.ToString()} is not set in Mixer config.");
            return data.Icon;
        }

        public Gradient GetGradientByIngredientId(IngredientId id)
        {
            var data = IngredientData.FirstOrDefault(x => x.IngredientId == id);
            if (data == null)
                throw new NullReferenceException($"There is no data for ingredient {id.ToString()} in Mixer config.");
            // Unlike the icon lookup, the gradient is returned without a null check.
            return data.IngredientGradient;
        }
    }
}
