using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives rotating, sine-moving and lander-attracted objects from one shared loop instead of a
/// script per object. Only the first instance becomes Instance; a later copy leaves its lists null,
/// so calling Add or Remove on it throws.
/// </summary>
public class MultiUpdateManager : MonoBehaviour {
	public static MultiUpdateManager Instance;
	
	List<RotateThreeAxisItem> m_rotateThreeAxisItemsList;
	/// <summary>
	/// Snapshot of the list, rebuilt on every add and remove so the loops read a plain array with a
	/// cached length. Removing during a loop takes effect next tick.
	/// </summary>
	RotateThreeAxisItem[] m_rotateThreeAxisItemsArray;
	int m_rotateThreeAxisItemsArray_Length;

	List<SineMoveItem> m_sineMoveItemsList;
	SineMoveItem[] m_sineMoveItemsArray;
	int m_sineMoveItemsArray_Length;

	List<MoveTowardsLanderItem> m_moveTowardsLanderItemsList;
	MoveTowardsLanderItem[] m_moveTowardsLanderItemsArray;
	int m_moveTowardsLanderItemsArray_Length;
	[SerializeField]
	Transform m_moveTowardsLanderTarget;
	float m_moveTowardsLanderSpeed=15.0f;
	/// <summary>
	/// Kept parallel to the item list. Each entry is the Rigidbody on the added object itself, not
	/// one found in its children.
	/// </summary>
	Rigidbody[] m_moveTowardsLanderItemsRigidbodiesArray;
	List<Rigidbody> m_moveTowardsLanderItemsRigidbodiesList;
	int m_moveTowardsLanderItemsRigidbodiesArray_Length;

	/// <summary>
	/// Rate of the repeating UpdateRevised call; deltaFps scales per-tick steps to a 60 fps
	/// baseline.
	/// </summary>
	float fps=30.0f;
	float deltaFps=30.0f;

	void Awake(){
		if(Instance==null){
			Instance=this;
			
			m_rotateThreeAxisItemsList=new List<RotateThreeAxisItem>();
			m_rotateThreeAxisItemsArray_Length=0;

			m_sineMoveItemsList=new List<SineMoveItem>();
			m_sineMoveItemsArray_Length=0;

			m_moveTowardsLanderItemsList=new List<MoveTowardsLanderItem>();
			m_moveTowardsLanderItemsArray_Length=0;
			m_moveTowardsLanderItemsRigidbodiesList=new List<Rigidbody>();
			m_moveTowardsLanderItemsRigidbodiesArray_Length=0;
		}
	}
	
	void Start(){
		fps=GameManager.manager.fpsAux;
		if(fps>0){
			// A 0.4 s start delay, then one call every 1/fps seconds, e.g. 30 fps gives about
			// 0.033 s. InvokeRepeating runs on scaled time, so it stops while timeScale is 0.
			InvokeRepeating("UpdateRevised",0.4f,1/fps);
		}
		else{
			// A zero or negative setting would give an infinite or negative interval, so it falls
			// back to 15 calls per second.
			fps=15.0f;
			InvokeRepeating("UpdateRevised",0.4f,1/fps);
		}

	}

	//Rotate
	public RotateThreeAxisItem AddRotateThreeAxisItem(Transform transform,float x,float y,float z,float randomRange=0.0f){
		RotateThreeAxisItem item=new RotateThreeAxisItem(transform,x,y,z,randomRange);
		m_rotateThreeAxisItemsList.Add(item);
		m_rotateThreeAxisItemsArray=m_rotateThreeAxisItemsList.ToArray();
		m_rotateThreeAxisItemsArray_Length=m_rotateThreeAxisItemsArray.Length;
		return item;
	}

	public void RemoveRotateThreeAxisItem(RotateThreeAxisItem item){
		m_rotateThreeAxisItemsList.Remove(item);
		m_rotateThreeAxisItemsArray=m_rotateThreeAxisItemsList.ToArray();
		m_rotateThreeAxisItemsArray_Length=m_rotateThreeAxisItemsArray.Length;
	}

	//SinMove
	public SineMoveItem AddSineMoveItem(Transform p_transform,float p_amplitude_x,float p_frequency_x,float p_delay_x,float p_amplitude_y,float p_frequency_y,float p_delay_y,float p_amplitude_z,float p_frequency_z,float p_delay_z,bool p_IsUnscaled){
		SineMoveItem item=new SineMoveItem(p_transform,p_amplitude_x,p_frequency_x,p_delay_x,p_amplitude_y,p_frequency_y,p_delay_y,p_amplitude_z,p_frequency_z,p_delay_z,p_IsUnscaled);
		m_sineMoveItemsList.Add(item);
		m_sineMoveItemsArray=m_sineMoveItemsList.ToArray();
		m_sineMoveItemsArray_Length=m_sineMoveItemsArray.Length;
		return item;
	}
	
	public void RemoveSineMoveItem(SineMoveItem item){
		m_sineMoveItemsList.Remove(item);
		m_sineMoveItemsArray=m_sineMoveItemsList.ToArray();
		m_sineMoveItemsArray_Length=m_sineMoveItemsArray.Length;
	}

	/// <summary>
	/// The object itself needs a Rigidbody; without one a null entry goes into the array and
	/// UpdateRevised throws on it.
	/// </summary>
	public MoveTowardsLanderItem AddMoveTowardsLanderItem(Transform transform){
		MoveTowardsLanderItem item=new MoveTowardsLanderItem(transform);
		m_moveTowardsLanderItemsList.Add(item);
		
		m_moveTowardsLanderItemsRigidbodiesList.Add(transform.gameObject.GetComponent<Rigidbody>());
		m_moveTowardsLanderItemsRigidbodiesArray=m_moveTowardsLanderItemsRigidbodiesList.ToArray();
		m_moveTowardsLanderItemsRigidbodiesArray_Length=m_moveTowardsLanderItemsRigidbodiesArray.Length;
		
		m_moveTowardsLanderItemsArray=m_moveTowardsLanderItemsList.ToArray();
		m_moveTowardsLanderItemsArray_Length=m_moveTowardsLanderItemsArray.Length;
		return item;
	}
	
	public void RemoveMoveTowardsLanderItem(MoveTowardsLanderItem item){
		m_moveTowardsLanderItemsList.Remove(item);

		// Removes the Rigidbody found in children when the item was built. If that differs from
		// the object's own Rigidbody, the stale entry stays and the object keeps being pulled.
		m_moveTowardsLanderItemsRigidbodiesList.Remove(item.rigidbody);
		m_moveTowardsLanderItemsRigidbodiesArray=m_moveTowardsLanderItemsRigidbodiesList.ToArray();
		m_moveTowardsLanderItemsRigidbodiesArray_Length=m_moveTowardsLanderItemsRigidbodiesArray.Length;
		
		m_moveTowardsLanderItemsArray=m_moveTowardsLanderItemsList.ToArray();
		m_moveTowardsLanderItemsArray_Length=m_moveTowardsLanderItemsArray.Length;


	}

	#region UPDATE

	/// <summary>
	/// Unscaled sine items run every frame so they keep moving while timeScale is 0, for example on
	/// pause screens.
	/// </summary>
	void Update(){
		//SineMove - Unscaled
		for(int i=0;i<m_sineMoveItemsArray_Length;++i){
			if((m_sineMoveItemsArray[i].isUnscaled)&&(m_sineMoveItemsArray[i].transform.gameObject.activeInHierarchy)){
				Vector3 position=m_sineMoveItemsArray[i].transform.localPosition;
				// Time at the start of this frame, so the phase matches the frame whose delta is
				// applied.
				float dT=(Time.unscaledTime-Time.unscaledDeltaTime);
				if(m_sineMoveItemsArray[i].amplitude_x!=0&&m_sineMoveItemsArray[i].frequency_x!=0){
					// Adds the sine's velocity times the frame delta, so the offset oscillates
					// around the start point. Its peak displacement is roughly
					// amplitude/(2π·frequency).
					position.x+= (m_sineMoveItemsArray[i].amplitude_x*Mathf.Sin(2*Mathf.PI*m_sineMoveItemsArray[i].frequency_x*dT+m_sineMoveItemsArray[i].delay_x))*Time.unscaledDeltaTime;
				}
				if(m_sineMoveItemsArray[i].amplitude_y!=0&&m_sineMoveItemsArray[i].frequency_y!=0){
					position.y+= (m_sineMoveItemsArray[i].amplitude_y*Mathf.Sin(2*Mathf.PI*m_sineMoveItemsArray[i].frequency_y*dT+m_sineMoveItemsArray[i].delay_y))*Time.unscaledDeltaTime;
				}
				if(m_sineMoveItemsArray[i].amplitude_z!=0&&m_sineMoveItemsArray[i].frequency_z!=0){
					position.z+= (m_sineMoveItemsArray[i].amplitude_z*Mathf.Sin(2*Mathf.PI*m_sineMoveItemsArray[i].frequency_z*dT+m_sineMoveItemsArray[i].delay_z))*Time.unscaledDeltaTime;
				}
				m_sineMoveItemsArray[i].transform.localPosition=position;
			}
		}
	}

	/// <summary>
	/// Runs fps times per second. Each step is multiplied by deltaFps, so 30 calls per second give
	/// double-sized steps to match a 60 fps pace.
	/// </summary>
	void UpdateRevised(){
		deltaFps=60.0f/fps;
		int i=0;

		for(; i<m_rotateThreeAxisItemsArray_Length;++i){
			if(m_rotateThreeAxisItemsArray[i].hasRigidbody){
				if(m_rotateThreeAxisItemsArray[i].rotateX){
					m_rotateThreeAxisItemsArray[i].rigidbody.MoveRotation(m_rotateThreeAxisItemsArray[i].rigidbody.rotation*Quaternion.Euler(deltaFps*Vector3.right*Time.deltaTime*m_rotateThreeAxisItemsArray[i].x));
				}
				if(m_rotateThreeAxisItemsArray[i].rotateY){
					m_rotateThreeAxisItemsArray[i].rigidbody.MoveRotation(m_rotateThreeAxisItemsArray[i].rigidbody.rotation*Quaternion.Euler(deltaFps*Vector3.up*Time.deltaTime*m_rotateThreeAxisItemsArray[i].y));
				}
				if(m_rotateThreeAxisItemsArray[i].rotateZ){
					m_rotateThreeAxisItemsArray[i].rigidbody.MoveRotation(m_rotateThreeAxisItemsArray[i].rigidbody.rotation*Quaternion.Euler(deltaFps*Vector3.forward*Time.deltaTime*m_rotateThreeAxisItemsArray[i].z));
				}
			}
			else{
				if(m_rotateThreeAxisItemsArray[i].rotateX){
					m_rotateThreeAxisItemsArray[i].transform.Rotate(deltaFps*Vector3.right*Time.deltaTime*m_rotateThreeAxisItemsArray[i].x);
				}
				if(m_rotateThreeAxisItemsArray[i].rotateY){
					m_rotateThreeAxisItemsArray[i].transform.Rotate(deltaFps*Vector3.up*Time.deltaTime*m_rotateThreeAxisItemsArray[i].y,Space.World);
				}
				if(m_rotateThreeAxisItemsArray[i].rotateZ){
					m_rotateThreeAxisItemsArray[i].transform.Rotate(deltaFps*Vector3.forward*Time.deltaTime*m_rotateThreeAxisItemsArray[i].z,Space.World);
				}
			}
		}

		i=0;
		for(; i<m_sineMoveItemsArray_Length;++i){
			if(!m_sineMoveItemsArray[i].isUnscaled){
				Vector3 position=m_sineMoveItemsArray[i].transform.localPosition;
				// Scaled sine items use deltaFps·timeScale rather than a time delta, so the step
				// per call is independent of the call interval.
				float time=Time.time-Time.deltaTime;
				if(m_sineMoveItemsArray[i].amplitude_x!=0&&m_sineMoveItemsArray[i].frequency_x!=0){
					position.x+= (deltaFps*m_sineMoveItemsArray[i].amplitude_x*Mathf.Sin(2*Mathf.PI*m_sineMoveItemsArray[i].frequency_x*time+m_sineMoveItemsArray[i].delay_x))*Time.timeScale;
				}
				if(m_sineMoveItemsArray[i].amplitude_y!=0&&m_sineMoveItemsArray[i].frequency_y!=0){
					position.y+= (deltaFps*m_sineMoveItemsArray[i].amplitude_y*Mathf.Sin(2*Mathf.PI*m_sineMoveItemsArray[i].frequency_y*time+m_sineMoveItemsArray[i].delay_y))*Time.timeScale;
				}
				if(m_sineMoveItemsArray[i].amplitude_z!=0&&m_sineMoveItemsArray[i].frequency_z!=0){
					position.z+= (deltaFps*m_sineMoveItemsArray[i].amplitude_z*Mathf.Sin(2*Mathf.PI*m_sineMoveItemsArray[i].frequency_z*time+m_sineMoveItemsArray[i].delay_z))*Time.timeScale;
				}
				m_sineMoveItemsArray[i].transform.localPosition=position;
			}
		}

		i=0;
		for(; i<m_moveTowardsLanderItemsRigidbodiesArray_Length;++i){
			// Only items within 4.3 units of the target are pulled. Farther ones are left to
			// physics.
			if(Vector3.Distance(m_moveTowardsLanderItemsRigidbodiesArray[i].position,m_moveTowardsLanderTarget.position)<4.3f){
				// Speed 15 × Time.deltaTime × deltaFps. Time.deltaTime is the last frame's delta,
				// not the invoke interval.
				Vector3 moveTowardsLanderPosition=Vector3.MoveTowards(m_moveTowardsLanderItemsRigidbodiesArray[i].position,m_moveTowardsLanderTarget.position,m_moveTowardsLanderSpeed*Time.deltaTime*deltaFps);
				m_moveTowardsLanderItemsRigidbodiesArray[i].position=moveTowardsLanderPosition;
			}
		}
	}
	#endregion
	
	#region MoveTowardsLanderItem

	/// <summary>
	/// hasRigidbody stays false and rigidbody stays null when no Rigidbody is found in the
	/// children.
	/// </summary>
	public class MoveTowardsLanderItem{
		public Transform transform;
		public Rigidbody rigidbody;
		public bool hasRigidbody;
		public MoveTowardsLanderItem (Transform p_transform){
			transform=p_transform;
			if(p_transform.GetComponentInChildren<Rigidbody>()!=null){
				rigidbody=p_transform.GetComponentInChildren<Rigidbody>();
				hasRigidbody=true;
			}
		}
	}

	#endregion

	#region SineMoveItem

	public class SineMoveItem{
		public Transform transform;
		public float amplitude_x;
		public float frequency_x;
		public float delay_x;
		public float amplitude_y;
		public float frequency_y;
		public float delay_y;
		public float amplitude_z;
		public float frequency_z;
		public float delay_z;
		public bool isUnscaled;
		public SineMoveItem (Transform p_transform,float p_amplitude_x,float p_frequency_x,float p_delay_x,float p_amplitude_y,float p_frequency_y,float p_delay_y,float p_amplitude_z,float p_frequency_z,float p_delay_z,bool p_IsUnscaled){
			transform=p_transform;
			amplitude_x=p_amplitude_x;
			frequency_x=p_frequency_x;
			delay_x=p_delay_x;
			amplitude_y=p_amplitude_y;
			frequency_y=p_frequency_y;
			delay_y=p_delay_y;
			amplitude_z=p_amplitude_z;
			frequency_z=p_frequency_z;
			delay_z=p_delay_z;
			isUnscaled=p_IsUnscaled;
		}
	}

	#endregion

	#region RotateThreeAxisItem

	/// <summary>
	/// A zero speed on an axis disables that axis, even after randomizing.
	/// </summary>
	public class RotateThreeAxisItem{
		public Transform transform;
		public float x;
		public float y;
		public float z;
		public bool rotateX;
		public bool rotateY;
		public bool rotateZ;
		public Rigidbody rigidbody;
		public bool hasRigidbody;
		public RotateThreeAxisItem (Transform p_transform,float p_x,float p_y,float p_z,float p_randomRange=0.0f){
			transform=p_transform;
			x=p_x;
			y=p_y;
			z=p_z;
			if(p_transform.GetComponentInChildren<Rigidbody>()!=null){
				rigidbody=p_transform.GetComponentInChildren<Rigidbody>();
				hasRigidbody=true;
			}
			
			//Randomize/Setup
			if(p_randomRange>0.0f){
				// Only positive speeds are randomized; negative ones keep their exact value.
				// Jitter may push a speed across zero and reverse its direction.
				if(x>0.0f){
					x=Random.Range(x-p_randomRange,x+p_randomRange);
				}
				if(y>0.0f){
					y=Random.Range(y-p_randomRange,y+p_randomRange);
				}
				if(z>0.0f){
					z=Random.Range(z-p_randomRange,z+p_randomRange);
				}
			}
			
			rotateX=(x!=0);
			rotateY=(y!=0);
			rotateZ=(z!=0);
		}
	}

	#endregion
}
