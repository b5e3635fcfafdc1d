// Stand-in for the UnityEngine API that this project calls; not Unity. It keeps one static list of
// objects and a static clock, and Engine.Run plays the frame loop that Unity would run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		public virtual string name{ get; set; }

		/// <summary>
		/// Here the clone is active, has a fresh Transform and no children, and every copied
		/// component gets Awake. Unity copies the whole hierarchy and keeps a copy of an inactive
		/// original inactive.
		/// </summary>
		public static GameObject Instantiate( GameObject original ){
			GameObject copy = new GameObject( original.name + "(Clone)" );
			foreach( Component c in original.components ){
				if( c is Transform ){
					continue;
				}
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				copy.components.Add( k );
				k.Send( "Awake" );
				k.Send( "OnEnable" );
			}
			return copy;
		}

		/// <summary>
		/// Destruction takes effect at once here, whereas Unity waits until the end of the frame. A
		/// removed component also gets no OnDisable.
		/// </summary>
		public static void Destroy( Object obj ){
			Component c = obj as Component;
			if( c != null ){
				c.gameObject.components.Remove( c );
				return;
			}
			GameObject go = (GameObject)obj;
			go.SetActive( false );
			go.transform.parent = null;
			GameObject.all.Remove( go );
			foreach( Transform child in go.transform.children.ToArray() ){
				Destroy( child.gameObject );
			}
		}
	}

	public class Component : Object {

		public GameObject gameObject;

		public override string name{
			get{ return gameObject.name; }
			set{ gameObject.name = value; }
		}

		public Transform transform{
			get{ return gameObject.transform; }
		}

		public Renderer renderer{
			get{ return GetComponent<Renderer>(); }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component {
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		//this object first, then its children depth first
		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			foreach( Component c in gameObject.components ){
				if( c is T ){
					found.Add( (T)c );
				}
			}
			foreach( Transform child in transform.children ){
				found.AddRange( child.GetComponentsInChildren<T>() );
			}
			return found.ToArray();
		}

		//calls a lifecycle method such as Awake, private or not, when the class has one
		internal void Send( string message ){
			MethodInfo m = GetType().GetMethod( message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes );
			if( m != null ){
				m.Invoke( this, BindingFlags.DoNotWrapExceptions, null, null, null );
			}
		}
	}

	public class MonoBehaviour : Component {

		public void StartCoroutine( IEnumerator routine ){
			Engine.Step( this, routine );
		}
	}

	public sealed class GameObject : Object {

		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		bool active = true;
		public Transform transform;

		public GameObject( string name ){
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add( this );
		}

		public bool activeSelf{
			get{ return active; }
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add( c );
			// Awake runs here even on an inactive object, whereas Unity waits until the object is
			// activated.
			c.Send( "Awake" );
			if( active ){
				c.Send( "OnEnable" );
			}
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach( Component c in components ){
				if( c is T ){
					return (T)c;
				}
			}
			return null;
		}

		/// <summary>
		/// Only this object's own components are told, whereas in Unity the object's children go
		/// inactive along with it.
		/// </summary>
		public void SetActive( bool value ){
			if( value == active ){
				return;
			}
			active = value;
			foreach( Component c in components.ToArray() ){
				c.Send( value ? "OnEnable" : "OnDisable" );
			}
		}
	}

	public class Transform : Component {

		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3( 1, 1, 1 );

		public Transform parent{
			get{ return _parent; }
			set{
				if( _parent != null ){
					_parent.children.Remove( this );
				}
				_parent = value;
				if( value != null ){
					value.children.Add( this );
				}
			}
		}

		public Vector3 lossyScale{
			get{
				Vector3 s = parent == null ? new Vector3( 1, 1, 1 ) : parent.lossyScale;
				return new Vector3( s.x * localScale.x, s.y * localScale.y, s.z * localScale.z );
			}
		}

		public Transform FindChild( string name ){
			return children.Find( t => t.name == name );
		}
	}

	//one set of materials: the stand-in makes no per-renderer copies
	public class Renderer : Component {

		public Material[] sharedMaterials = new Material[0];

		public Material[] materials{
			get{ return sharedMaterials; }
		}

		public Material sharedMaterial{
			get{ return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
		}

		public Material material{
			get{ return sharedMaterial; }
		}
	}

	public class Material : Object {
		public Shader shader;
	}

	public class Shader : Object {

		static Dictionary<string, Shader> loaded = new Dictionary<string, Shader>();

		/// <summary>
		/// An unknown name still gives a new shader here, whereas Unity returns null.
		/// </summary>
		public static Shader Find( string name ){
			Shader s;
			if( !loaded.TryGetValue( name, out s ) ){
				s = new Shader();
				s.name = name;
				loaded[name] = s;
			}
			return s;
		}
	}

	//int parameters only; like Unity's, they fall back to their defaults (0) when the object is disabled
	public class Animator : Component {

		Dictionary<string, int> ints = new Dictionary<string, int>();

		public int GetInteger( string name ){
			int v;
			ints.TryGetValue( name, out v );
			return v;
		}

		public void SetInteger( string name, int value ){
			ints[name] = value;
		}

		void OnDisable(){
			ints.Clear();
		}
	}

	public static class Debug {

		public static void Log( object message ){
			Console.WriteLine( message );
		}

		public static void LogWarning( object message ){
			Console.WriteLine( "Warning: " + message );
		}
	}

	public static class Mathf {
		public static int FloorToInt( float f ){
			return (int)Math.Floor( f );
		}
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3( float x, float y, float z ){
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 left{ get{ return new Vector3( -1, 0, 0 ); } }
		public static Vector3 right{ get{ return new Vector3( 1, 0, 0 ); } }

		public static Vector3 operator *( Vector3 v, float f ){
			return new Vector3( v.x * f, v.y * f, v.z * f );
		}

		public static Vector3 operator +( Vector3 a, Vector3 b ){
			return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z );
		}

		public override string ToString(){
			return string.Format( "({0:F2}, {1:F2}, {2:F2})", x, y, z );
		}
	}

	public struct Color {

		public float r, g, b, a;

		public Color( float r, float g, float b, float a ){
			this.r = r; this.g = g; this.b = b; this.a = a;
		}

		public static Color yellow{ get{ return new Color( 1, 0.92f, 0.016f, 1 ); } }
	}

	public class WaitForSeconds {

		public float seconds;

		public WaitForSeconds( float seconds ){
			this.seconds = seconds;
		}
	}

	public class HideInInspector : Attribute {
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
	}

	/// <summary>
	/// Stand-in only: plays Unity's frame loop. Each frame of 0.01 s advances Time, runs the Starts
	/// still due, calls Update on the behaviours of active objects, then resumes the coroutines whose
	/// wait is over.
	/// </summary>
	public static class Engine {

		public const float FRAME = 0.01f;
		static int frame;
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static List<(MonoBehaviour owner, IEnumerator routine, float at)> waiting = new List<(MonoBehaviour, IEnumerator, float)>();

		public static void Run( float seconds ){
			for( int i = 0, max = (int)Math.Round( seconds / FRAME ); i < max; i++ ){
				frame++;
				Time.time = frame * FRAME;
				Time.deltaTime = FRAME;
				List<MonoBehaviour> live = new List<MonoBehaviour>();
				foreach( GameObject go in GameObject.all.ToArray() ){
					// Only the object's own flag counts, so a child of an inactive object still
					// updates here, unlike in Unity.
					if( go.activeSelf ){
						live.AddRange( go.components.OfType<MonoBehaviour>() );
					}
				}
				foreach( MonoBehaviour b in live ){
					if( started.Add( b ) ){
						b.Send( "Start" );
					}
				}
				foreach( MonoBehaviour b in live ){
					b.Send( "Update" );
				}
				foreach( var w in waiting.ToArray() ){
					//half a frame's slack, so float sums such as 0.2 + 0.1 land on their frame
					if( w.at <= Time.time + FRAME / 2 ){
						waiting.Remove( w );
						//like Unity, a coroutine ends with its object's deactivation
						if( w.owner.gameObject.activeSelf ){
							Step( w.owner, w.routine );
						}
					}
				}
			}
		}

		//runs the coroutine to its next yield and books when it resumes
		internal static void Step( MonoBehaviour owner, IEnumerator routine ){
			if( routine.MoveNext() ){
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				waiting.Add( ( owner, routine, wait != null ? Time.time + wait.seconds : Time.time ) );
			}
		}
	}
}
