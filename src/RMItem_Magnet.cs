/*
 * Gives its owner a timed coin magnet. Awake ensures a sphere trigger sized from the game
 * parameters and a gravity-free rigidbody so trigger events arrive. Init sets the duration, raises
 * the owner's GETITEM_COIN status, plays the skill animation and attaches an effect. While active,
 * any coin that enters the sphere gets a Flyable pointed at this object. Update counts unpaused
 * time, and Release undoes the status and removes the collider, rigidbody, effect and this
 * component.
 */
using UnityEngine;



public class RMItem_Magnet : MonoBehaviour {
	

	
	private const float _radius = 10f;
	public RunPlayer _Owner;
	protected float _fSkillOffsetY = 1.2f;
	/// <summary>
	/// Awake appends the effect name, so the final resource path is "Effect/EFX_Magnet".
	/// </summary>
	protected string _strEffect = "Effect/";
	protected GameObject _Eff_skill;
	protected float _Duration;

	//magnet.
	private SphereCollider _range;
	private Rigidbody _rigidbody;
	private bool m_StartMagnet = false;
	private float m_Time = 0.0f;
	
	
	void Awake(){
		_strEffect += "EFX_Magnet";
		_fSkillOffsetY = 2f;
		_range = gameObject.GetComponent<SphereCollider>();
		if (_range == null) {
			_range = gameObject.AddComponent<SphereCollider>();
			_range.radius = GameConnector.Instance.mParameters.Game_Magnet_Range;
			_range.isTrigger = true;
		} else {
			_range.radius = GameConnector.Instance.mParameters.Game_Magnet_Range;
		}
		_rigidbody = gameObject.GetComponent<Rigidbody>();
		if(_rigidbody == null){
			_rigidbody = gameObject.AddComponent<Rigidbody>();
			_rigidbody.useGravity = false;
		}
		_range.transform.localPosition = new Vector3 (0, 0, 0);
	}
	

	
	/// <summary>
	/// Time stops accumulating while the game is paused. Once elapsed time reaches _Duration,
	/// Release runs once.
	/// </summary>
	void Update(){
		if(m_StartMagnet)
		{
			if(InGameManager.instance.IsGamePaused()) return;
			
			m_Time += Time.smoothDeltaTime;
			if(m_Time >= _Duration)
			{
				m_Time = 0.0f;
				m_StartMagnet = false;
				Release();
			}
		}
	}
	
	/// <summary>
	/// _Owner must be assigned before this call. An effect that already exists is reused rather
	/// than created again.
	/// </summary>
	public void	Init(float duration){
		_Duration = duration;
		_Owner.CharacterStatus |=(RunPlayer.EStatus)(RunPlayer.EStatus.GETITEM_COIN);
		
		_Owner.animator.Skill();
		if(_Eff_skill == null){
			_Eff_skill = Instantiate(ResourceLoader.Instance.LoadObjectFromResources(_strEffect)) as GameObject;
			_Eff_skill.transform.parent = _Owner.characterBaseData.transform;
			_Eff_skill.transform.localPosition = new Vector3(0, 0.8f, 0);
			_Eff_skill.transform.localEulerAngles = Vector3.zero;
			_Eff_skill.SetActive(true);
		}
		
		m_Time = 0.0f;
		m_StartMagnet = true;
	}
	
	/// <summary>
	/// Destroys any current effect and spawns a fresh one on the owner, at the same offset Init
	/// uses.
	/// </summary>
	public void CreateMagnetEffect()
	{
		if(_Eff_skill != null)
		{
			Destroy(_Eff_skill);
		}
		_Eff_skill = Instantiate(ResourceLoader.Instance.LoadObjectFromResources(_strEffect)) as GameObject;
		_Eff_skill.transform.parent = _Owner.characterBaseData.transform;
		_Eff_skill.transform.localPosition = new Vector3(0, 0.8f, 0);
		_Eff_skill.transform.localEulerAngles = Vector3.zero;
		_Eff_skill.SetActive(true);
	}
	
	/// <summary>
	/// This clears only the GETITEM_COIN bit and leaves the owner's other status flags unchanged.
	/// </summary>
	public void Release(){
		_Owner.CharacterStatus &=~(RunPlayer.EStatus)(RunPlayer.EStatus.GETITEM_COIN);
		Destroy(_range);
		Destroy(_rigidbody);
		Destroy (_Eff_skill);
		Destroy (this);
	}
	
		
	/// <summary>
	/// Only objects with a DestroyAlon of coin type are affected. A coin that already has a Flyable
	/// reuses it, so it is never added twice.
	/// </summary>
	void OnTriggerEnter(Collider col){
		
		DestroyAlon d = col.gameObject.GetComponent<DestroyAlon>();
		if ((d != null) && (d._Type == (int)DestroyType.COIN)) {
			Flyable f = d.gameObject.GetComponent<Flyable>();
			if(f == null){
				f = d.gameObject.AddComponent<Flyable>();
			}
			f._Owner = gameObject;
			
		}
		
	}
}
