using UnityEngine;

namespace Game
{
	/** 生物类基类*/
	public class LivingObj :  MonoBehaviour 
	{
        /// <summary>
        /// Base for the scene objects here. It holds a dead flag, a cached transform and HP, and
        /// the virtual hooks do nothing unless overridden.
        /// </summary>
        [SerializeField] protected bool m_bDead;
        [SerializeField] protected Transform m_Trans;
		/// <summary>
        /// HP
        /// </summary>
        [SerializeField] protected float m_nHP = 1;	

		/// <summary>
		/// This Awake is private, so a subclass that declares its own Awake hides it and m_Trans
		/// stays unset.
		/// </summary>
		void Awake()
		{
		    m_Trans = base.transform;
		}
		
		/// <summary>
		/// 每帧调
		/// </summary>
		public virtual void UpdateMonster(float fDeltaTime)
        {
		}

		/// <summary>
		/// 带伤害位置的被击 
		/// 返回被击扣掉的HP值
		/// </summary>
		/// <param name="nDamage"></param>
		/// <returns></returns>
		public virtual float BeAttack(float nDamage, Vector3 hitPoint)
		{
		    return 0;
		}

		/// <summary>
		/// 被击 
		/// 返回被击扣掉的HP值
		/// </summary>
		/// <param name="nDamage"></param>
		/// <returns></returns>
		public virtual float BeAttack(float nDamage)
        {
		    return 0;
		}

		protected virtual void onDead()
		{
		    m_bDead = true;
		}

		public virtual void onRelease()
		{
		    // Release destroys the whole GameObject, not just this component.
		    Destroy(gameObject);
		}
		
        /// <summary>
        /// 是否死亡
        /// </summary>
        public bool isDead
        {
            get { return m_bDead; }
        }
	}
}//#end
