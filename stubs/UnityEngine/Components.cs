// Stand-in for the Unity components that the game's scripts read and write (Animator, Animation,
// Camera, Canvas, AudioSource, colliders, Rigidbody, SpriteRenderer, Sprite, Material,
// NavMeshAgent): each holds its state; nothing is simulated, rendered or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public enum HumanBodyBones { Spine }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<AvatarIKGoal, float> positionWeights = new Dictionary<AvatarIKGoal, float>(), rotationWeights = new Dictionary<AvatarIKGoal, float>();
        readonly Dictionary<AvatarIKGoal, Vector3> positions = new Dictionary<AvatarIKGoal, Vector3>();
        readonly Dictionary<AvatarIKGoal, Quaternion> rotations = new Dictionary<AvatarIKGoal, Quaternion>();
        internal readonly Dictionary<HumanBodyBones, Quaternion> bones = new Dictionary<HumanBodyBones, Quaternion>();
        internal string state;
        public bool applyRootMotion;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;

        /// <summary>No controller consumes it, so GetBool reads it as set.</summary>
        public void SetTrigger(string name) => bools[name] = true;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0;
        public void Play(string stateName) => state = stateName;

        public void SetIKPositionWeight(AvatarIKGoal goal, float value) => positionWeights[goal] = value;
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) => rotationWeights[goal] = value;
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) => positions[goal] = goalPosition;
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) => rotations[goal] = goalRotation;
        public void SetBoneLocalRotation(HumanBodyBones humanBoneId, Quaternion rotation) => bones[humanBoneId] = rotation;
        public float GetIKPositionWeight(AvatarIKGoal goal) => positionWeights.GetValueOrDefault(goal);
        public float GetIKRotationWeight(AvatarIKGoal goal) => rotationWeights.GetValueOrDefault(goal);
        public Vector3 GetIKPosition(AvatarIKGoal goal) => positions.GetValueOrDefault(goal);
        public Quaternion GetIKRotation(AvatarIKGoal goal) => rotations.GetValueOrDefault(goal);
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        internal string playing;

        /// <summary>
        /// Any name gets a state here, created on first use, whereas Unity returns null for a name
        /// that has no clip.
        /// </summary>
        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();

        /// <summary>
        /// This always reports success and plays no clip, whereas Unity returns false when there is
        /// no default clip to play.
        /// </summary>
        public bool Play() { playing = "default"; return true; }

        public void CrossFade(string animation) => playing = animation;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class Canvas : Behaviour { }

    public class AudioSource : Behaviour { }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider { }

    public class CapsuleCollider : Collider { }

    /// <summary>What the host hands to OnCollisionEnter and OnCollisionExit.</summary>
    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }

    public enum ForceMode { VelocityChange }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        /// <summary>
        /// Velocity is only stored here: nothing moves the transform by it, whereas Unity's physics
        /// moves the body every step.
        /// </summary>
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.GetValueOrDefault(name);
    }
}

namespace UnityEngine.AI
{
    /// <summary>No navigation mesh: it moves straight toward its destination at its speed.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        internal Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (destination == null) return;
            var offset = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = offset.magnitude <= step ? destination.Value : transform.position + offset.normalized * step;
        }
    }
}
