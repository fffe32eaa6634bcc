// Stand-in for the Unity engine: Transform and RectTransform, the hierarchy and local/world positions, rotations and scales.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component
    {
        internal Vector3 localPos, localScl = Vector3.one;
        internal Quaternion localRot = Quaternion.identity;
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parent == null ? localPos : parent.TransformPoint(localPos);
            set => localPos = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRot : parent.rotation * localRot;
            set => localRot = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parent == null ? localScl : Vector3.Scale(parent.lossyScale, localScl);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 position)
        {
            var p = localPos + localRot * Vector3.Scale(localScl, position);
            return parent == null ? p : parent.TransformPoint(p);
        }

        internal Vector3 InverseTransformPoint(Vector3 position)
        {
            var p = Quaternion.Inverse(localRot) * ((parent == null ? position : parent.InverseTransformPoint(position)) - localPos);
            return new Vector3(Divide(p.x, localScl.x), Divide(p.y, localScl.y), Divide(p.z, localScl.z));
        }

        static float Divide(float a, float b) => b == 0 ? 0 : a / b;

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == parentTransform) return;
            bool was = gameObject.activeInHierarchy;
            Vector3 p = position, s = lossyScale;
            Quaternion r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
                localScl = parent == null ? s : new Vector3(Divide(s.x, parent.lossyScale.x), Divide(s.y, parent.lossyScale.y), Divide(s.z, parent.lossyScale.z));
            }
            EngineHost.Changed(gameObject, was);
        }

        public void DetachChildren()
        {
            foreach (var c in children.ToArray()) c.SetParent(null);
        }

        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
            {
                var next = t.children.Find(c => c.name == part);
                // Unlike Unity, where a missing name part gives null, a part missing under a game
                // object marked placeholder is taken from EngineHost.Child.
                if (next == null && t.gameObject.placeholder) next = EngineHost.Child(t.gameObject, part).transform;
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name) => Find(name);
    }

    public sealed class RectTransform : Transform
    {
        internal Vector2 size = new Vector2(100, 100);

        /// <summary>
        /// Unlike Unity, which measures anchoredPosition from the anchors and sizes rect from the
        /// anchors plus sizeDelta, this stub has no anchors. anchoredPosition is plain
        /// localPosition, and rect is sizeDelta centred on the pivot. So a default 100 by 100 rect
        /// spans -50 to 50 on each axis.
        /// </summary>
        public Vector2 anchoredPosition { get => localPos; set => localPos = new Vector3(value.x, value.y, localPos.z); }
        public Vector3 anchoredPosition3D { get => localPos; set => localPos = value; }
        public Vector2 sizeDelta { get => size; set => size = value; }
        public Rect rect => new Rect(-size.x / 2, -size.y / 2, size.x, size.y);
    }
}
