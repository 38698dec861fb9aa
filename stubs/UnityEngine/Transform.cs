// Stand-in for Unity's UnityEngine.Transform, RectTransform and Space: the hierarchy and positions.
// World values go through the parent chain (scale applied per axis, before the parent's rotation).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> kids = new List<Transform>();
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Vector3 ls = Vector3.one;

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return _parent is null ? ls : Vector3.Scale(_parent.lossyScale, ls); } }

        public Vector3 position
        {
            get { return _parent is null ? lp : _parent.TransformPoint(lp); }
            set { lp = _parent is null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent is null ? lr : _parent.rotation * lr; }
            set { lr = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public Transform parent { get { return _parent; } set { SetParent(value, true); } }

        public Transform root
        {
            get
            {
                var t = this;
                while (t._parent is not null) t = t._parent;
                return t;
            }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Host.Change(gameObject, () =>
            {
                Vector3 wp = position;
                Quaternion wr = rotation;
                _parent?.kids.Remove(this);
                _parent = p;
                p?.kids.Add(this);
                // Only world position and rotation are kept here, so a new parent with a different
                // scale changes lossyScale, while Unity also keeps the world scale.
                if (worldPositionStays) { position = wp; rotation = wr; }
            });
        }

        public int childCount { get { return kids.Count; } }
        public Transform GetChild(int index) { return kids[index]; }

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.kids.Find(k => k.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void Rotate(float x, float y, float z, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self) lr = lr * Quaternion.Euler(x, y, z);
            else rotation = Quaternion.Euler(x, y, z) * rotation;
        }

        public void SetAsLastSibling()
        {
            if (_parent is null) return;
            _parent.kids.Remove(this);
            _parent.kids.Add(this);
        }

        public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Rect rect { get; set; }
    }
}
