// Stands in for the Unity engine's Animator: it keeps the parameters, layer weights and states that it is given, and plays no clips.
// The host plays states, as the character's animator controller would; every state lasts a second.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum HumanBodyBones
    {
        LeftHand,
        RightHand
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }

        public float normalizedTime { get; internal set; }
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        private readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();

        private readonly Dictionary<int, (int hash, float startTime)> states = new Dictionary<int, (int hash, float startTime)>();

        // FNV-1a over the name's characters.
        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char character in name)
            {
                hash = (hash ^ character) * 16777619;
            }
            return (int)hash;
        }

        // The descendant transform named after the bone.
        public Transform GetBoneTransform(HumanBodyBones humanBoneId)
        {
            // Unity takes bones from the humanoid Avatar's mapping, while this stub matches child
            // names instead.
            return FindDescendant(transform, humanBoneId.ToString());
        }

        private static Transform FindDescendant(Transform parent, string name)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform found = parent.GetChild(i).gameObject.name == name ? parent.GetChild(i) : FindDescendant(parent.GetChild(i), name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public Vector3 bodyPosition
        {
            // Unity gives the humanoid body's centre of mass here, while this stub gives the
            // object's own position.
            get { return transform.position; }
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            floats.TryGetValue(name, out float value);
            return value;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bools.TryGetValue(name, out bool value);
            return value;
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            layerWeights[layerIndex] = weight;
        }

        public float GetLayerWeight(int layerIndex)
        {
            layerWeights.TryGetValue(layerIndex, out float weight);
            return weight;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            states[layer] = (StringToHash(stateName), Time.time - normalizedTime);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            states.TryGetValue(layerIndex, out (int hash, float startTime) state);
            // A layer never played gives hash 0 and a time counted from 0, whereas Unity reports
            // the layer's default state.
            return new AnimatorStateInfo { fullPathHash = state.hash, normalizedTime = Time.time - state.startTime };
        }
    }
}
