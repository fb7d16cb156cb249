// Stand-in for Unity's engine (Unity 4): Transform (parent and children, local and world position, rotation,
// Euler angles and scale, direction vectors, LookAt, DetachChildren).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Quaternion localRot = Quaternion.identity;
		// the Euler angles last set, returned while the rotation is unchanged (as Unity does, so `+=` keeps accumulating)
		Vector3 eulerHint;
		Quaternion eulerHintRot = Quaternion.identity;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		internal Transform() { }

		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (value == parentTransform) return;
				for (Transform p = value; p != null; p = p.parentTransform) if (p == this) return;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				bool was = go.activeInHierarchy;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = pos; rotation = rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				Engine.ActivationChanged(go, was);
			}
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		/// <summary>
		/// This multiplies the local scales up the chain and ignores rotation, whereas Unity
		/// derives lossyScale from the world matrix, so the two differ under a rotated parent whose
		/// scale is not uniform.
		/// </summary>
		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = localPosition + localRot * Vector3.Scale(localScale, p);
			return parentTransform == null ? q : parentTransform.TransformPoint(q);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = Quaternion.Inverse(localRot) * ((parentTransform == null ? p : parentTransform.InverseTransformPoint(p)) - localPosition);
			return new Vector3(Div(q.x, localScale.x), Div(q.y, localScale.y), Div(q.z, localScale.z));
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRot == eulerHintRot ? eulerHint : localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value); eulerHint = value; eulerHintRot = localRot; }
		}

		public Vector3 eulerAngles
		{
			get { return parentTransform == null ? localEulerAngles : rotation.eulerAngles; }
			set { if (parentTransform == null) localEulerAngles = value; else rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		public void DetachChildren()
		{
			foreach (Transform child in children.ToArray()) child.parent = null;
		}
	}
}
