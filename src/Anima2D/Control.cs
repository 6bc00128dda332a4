/*
 * Keeps this object's transform pinned to a Bone2D in every LateUpdate by copying the bone's world
 * position and rotation, and exposes the bone's color with alpha forced to 1.
 */
using UnityEngine;

namespace Anima2D
{
	public class Control : MonoBehaviour {
		[SerializeField]
		Transform m_BoneTransform;
		Bone2D m_CachedBone;

		public Color color
		{
			get
			{
				if(m_CachedBone)
				{
					Color color = m_CachedBone.color;
					color.a = 1;
					return color;
				}
				
				return Color.white;
			}
		}

		public Bone2D bone
		{
			get
			{
				// Drops the cached bone when m_BoneTransform now points at another transform, so
				// the next check re-reads Bone2D from the serialized transform.
				if(m_CachedBone && m_BoneTransform != m_CachedBone.transform)
				{
					m_CachedBone = null;
				}
				
				if(!m_CachedBone && m_BoneTransform)
				{
					m_CachedBone = m_BoneTransform.GetComponent<Bone2D>();
				}
				
				return m_CachedBone;
			} 
			set 
			{
				m_BoneTransform = value.transform;
			}  	
		}

		void Start () {
		
		}

		void LateUpdate () 
		{
			if(bone)
			{
				transform.position = bone.transform.position;
				transform.rotation = bone.transform.rotation;
			}
		}
	}
}
