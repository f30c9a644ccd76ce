using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controla la rotacion del satelite (sin el wrapping)
/// </summary>
[RequireComponent(typeof(MeteorGenerator))]
public class Control : MonoBehaviour {

	#region public members
	private static Control instance = null;
	public static int maxLevel = 25;
	public float satelliteOffset;
	public List<GameObject> orbitLines;
	public List<Orbit> orbits;
	public List<ArtificialSatellite> satellites;
	public float rotationSpeed;
	public GameObject cameraGO;
	public GameObject orbitExplosion = null;
	public Texture2D quartzIcon;
	public GameObject planet, orbitsGO, explosion, particles, mainUI;
	public AudioClip[] explosionsAS, cometAS, bumpAS;
	public AIController ai;
	#endregion

	#region private members
	private int orbitCount;
	private int mainOrbit = 0;
	private float difficulty = 0;
	private MeteorGenerator generator;
	private GameObject parent;
	private float planetRadius;
	private List<IControlListener> controlListeners;
	private Tutorial tutorial;
	private int satReadyCount = 0;
	#endregion

	#region Propiedades

	/// <summary>
	/// Instancia unica de Control
	/// </summary>
	public static Control Instance
	{
		get { return instance; }
	}

	/// <summary>
	/// Dificultad del control
	/// </summary>
	public float Difficulty
	{
		get { return difficulty; }
		set
		{
			ChangeDifficulty( value );
		}
	}

	private int CurrentOrbit
	{
		get { return mainOrbit; }
		set
		{
			if( mainOrbit != value )
			{
				int newValue = value;
				if( value >= orbits.Count )
					newValue = 0;
				else if( value < 0 )
					newValue = orbits.Count - 1;

				orbits[mainOrbit].Center.GetComponent<Image>().color = new Color( 1f, 1f, 1f, .2f );
				mainOrbit = newValue;
				orbits[mainOrbit].SetSatelliteColorToOrbit();
			}
		}
	}

	public List<Orbit> Orbits
	{
		get { return orbits; }
		set { orbits = value; }
	}

	public MeteorGenerator Generator
	{
		get { return generator; }
	}

	public List<ESatellite> CurrentSatellites
	{
		get
		{
			List<ESatellite> satellites = new List<ESatellite>();
			foreach( Orbit o in orbits )
			{
				foreach( ArtificialSatellite sat in o.Satellites )
				{
					satellites.Add( sat.GetSatelliteEnum() );
				}
			}
			return satellites;
		}
	}

	internal void ActivateInput( bool p )
	{
		ComputerInput.InputEnabled = p;
	}

	internal void ActivateGenerator( bool p )
	{
		Extractor.Instance.activeGenerator = p;
	}

	/// <summary>
	/// Activa el input y los generadores para empezar el nivel
	/// </summary>
	internal void StartLevel()
	{
		if( !ComputerInput.InputEnabled )
			ComputerInput.InputEnabled = true;
		if( !Extractor.Instance.activeGenerator )
			Extractor.Instance.activeGenerator = true;
		if( !Generator.ActiveGenerator )
			Generator.ActiveGenerator = true;
	}

	internal void SetUIVisible( bool p )
	{
		mainUI.SetActive( p );
	}

	#endregion

	#region MonoBehaviour methods

	void Awake()
	{
		if( instance != null )
		{
			Debug.Log( "No puede haber dos Control" );
			Destroy( this );
		}
		else
			instance = this;

		orbitCount = LevelSettings.Instance.Satellites.Count;
		orbits = new List<Orbit>();

		controlListeners = new List<IControlListener>();

		generator = GetComponent<MeteorGenerator>();

		planetRadius = planet.transform.localScale.y / 2;
		CreateOrbits();
		SetDifficulty();
	}

	void Start()
	{
		tutorial = Tutorial.Instance;
		for( int i = 0; i < orbitCount; i++ )
			AddSatellite( i, LevelSettings.Instance.Satellites[i] );
		StartCoroutine( SceneIntro() );
	}


	/// <summary>
	/// Aplica la dificultad segun el nivel actual
	/// </summary>
	private void SetDifficulty()
	{
		ChangeDifficulty( GetLevel() );
	}

	/// <summary>
	/// Cambia la dificultad a la indicada
	/// </summary>
	/// <param name="difficulty"></param>
	public void ChangeDifficulty( float difficulty )
	{
		this.difficulty = difficulty;

		//El delta del angulo de caida respecto a la velocidad de aceleracion del meteoro debe mantenerse similar, ya que depende de ese valor
		//Por tanto, al aumentar las fuerzas tiene que hacerse tambien respecto al impesp que reducen el valor del area visible.
		float dividend = difficulty / maxLevel;


		//Calculo de angulo maximo de caida:
		//Inicia siendo 50 (meteoro cae casi recto una vez salga de la pantalla) y llega a bajarse a 35 (cae mas inclinado)
		float angle = 50 - 15 * dividend;

		//Calculo de forzas para generar meteoros
		AdventurePlanetData aData = LevelSettings.Instance.PlanetData;
		generator.maxTiltAngle = angle;
		generator.timeDelta = GetMeteorDensity( difficulty, aData.PlanetType );
		generator.maxInitialForce = 300f + 400f * dividend;
		generator.minInitialForce = 200f + 300f * dividend;
		generator.acceleration = 3000f + 7000f * dividend;


		// Valores de probabilidad de cada tipo segun el nivel
		generator.smallChance = aData.Forecast.x;
		generator.midChance = aData.Forecast.y;
		generator.largeChance = aData.Forecast.z;
	}

	private static float GetMeteorDensity( float level, EPlanetType type )
	{
		EDifficulty diff = MeteorzHelper.GetDensityDifficulty( type );

		return GetDeltaTime( diff, level );
	}

	private static float GetDeltaTime( EDifficulty diff, float level )
	{
		//Los niveles mientras aumentan en dificultad el generador
		//de meteoritos aumenta su rapidez de caiga
		float dividend = level / maxLevel;
		switch( diff )
		{
			case EDifficulty.Low:
				return 2f - 1.5f * dividend; //[2f..0.5f]
			case EDifficulty.Medium:
				return 1.35f - dividend; //[1.35f..0.35f]
			case EDifficulty.High:
				return 1.2f - dividend; //[1.2f..0.2f]
			default:
				return 5f;
		}
	}

	private Vector2 GetForceLimits( float difficulty )
	{
		return new Vector2();
	}

	public IEnumerator SceneIntro()
	{
		yield return new WaitForSeconds( 1f );
		for( int i = 0; i < orbitCount; i++ )
		{
			StartCoroutine( InitiateOrbits( orbits[i].Center, planetRadius + satelliteOffset * ( i + 1 ) ) );
		}
	}

	private IEnumerator InitiateOrbits( GameObject go, float offset )
	{
		/*Aparece la(s) orbita(s) haciendola crecer*/
		orbitsGO.SetActive( true );
		Transform canvasOrbits = orbitsGO.transform;
		Transform[] orbitsT = new Transform[canvasOrbits.childCount];
		for( int i = 0; i < orbitsT.Length; i++ )
		{
			orbitsT[i] = canvasOrbits.GetChild( i );
		}
		for( int i = 0; i < 30; i++ )
		{
			foreach( Transform t in orbitsT )
			{
				t.localScale = Vector3.Lerp( Vector3.one * .5f, Vector3.one, (i + 1f) / 30f );
			}
			yield return new WaitForEndOfFrame();
		}
		FinishInitialOrbits();
	}

	// Finaliza la aparicion inicial de las orbitas (tras el plop)
	void FinishInitialOrbits()
	{
		satReadyCount++;
		if( satReadyCount == orbitCount )
		{
			if( tutorial == null || tutorial.enabled == false )
			{
				StartLevel();
			}
			if( orbitCount > 1 )
			{
				// Si hay IA comienza AI
				ai.Begin();
			}

			particles.SetActive( true );
			particles.GetComponent<ParticleSystem>().Play();
			NotifySatelliteReady();
		}
	}

	public void Update()
	{
		for( int i = 0; i < orbits.Count; i++ )
		{
			if( orbits[i].Satellites.Count > 0 )
			{
				UpdateOrbitColor( i );
			}
		}
	}


	void OnTriggerExit( Collider other )
	{
		if( other.gameObject.CompareTag( ETags.Meteor.ToString() ) )
		{
			Meteor meteor = other.gameObject.GetComponent<Meteor>();
			meteor.TakeDamage( meteor.health, gameObject );
		}
		else if( other.gameObject.CompareTag( ETags.Satellite.ToString() ) == false ) //Para que no borre a los satelites cuando entran o salen por el wrapping
			Destroy( other.gameObject );
	}

	#endregion

	#region Control methods	
	/// <summary>
	/// Activa el satelite de la orbita indicada
	/// </summary>
	public virtual bool ActivateSatellite( int satellite )
	{
		if( satellite < orbits.Count )
		{
			if( orbits[satellite].Activate() )
			{
				NotifySatelliteActivate();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Activa la ultima orbita visitada
	/// </summary>
	public bool ActivateSatellite()
	{
		return ActivateSatellite( mainOrbit );
	}

	/// <summary>
	/// Desactiva la orbita indicada (los satelites de dicha orbita)
	/// </summary>
	/// <param name="orbit">orbita a desactivar</param>
	public void DeactivateSatellite( int orbit )
	{
		orbits[orbit].Deactivate();
	}

	/// <summary>
	/// Desactiva la ultima orbita visitada (todos los satelites)
	/// </summary>
	public void DeactivateSatellite()
	{
		DeactivateSatellite( mainOrbit );
	}

	/// <summary>
	/// Aplica la rotacion indicada a la orbita actual.
	/// </summary>
	/// <param name="rotate">Rotacion entre 0 y 360</param>
	public virtual void RotateSatellite( float rotate )
	{
		Quaternion rot = Quaternion.Euler( new Vector3( 0f, 0f, rotate ) );
		orbits[mainOrbit].Center.transform.rotation = rot;
	}

	public void JumpRotateSatellite( float angle, int orbit )
	{
		if( orbits[orbit] != null && orbits[orbit].Center != null )
		{
			Transform orbitCenter = orbits[orbit].Center.transform;
			Quaternion rot = Quaternion.Euler( new Vector3( 0f, 0f, angle ) );
			orbitCenter.rotation = rot;
		}
	}

	public void JumpRotateSatellite( float angle )
	{
		JumpRotateSatellite( angle, mainOrbit );
	}

	public void LerpRotateSatellite( float rotate, float speed, int orbit )
	{
		if( orbits.Count > orbit && orbits[orbit] != null && orbits[orbit].Center != null )
		{
			Transform orbitCenter = orbits[orbit].Center.transform;
			float currentZ = orbitCenter.rotation.eulerAngles.z;
			float newAngle = Mathf.LerpAngle( currentZ, rotate, speed * Time.deltaTime );
			Quaternion rot = Quaternion.Euler( new Vector3( 0f, 0f, newAngle ) );
			orbitCenter.rotation = rot;
		}
	}

	public void LerpRotateSatellite( float rotate, float speed )
	{
		LerpRotateSatellite( rotate, speed, mainOrbit );
	}

	public bool CheckIfRotationIsAt( float angle, float errorMargin )
	{
		if( orbits[mainOrbit].Center != null )
		{
			Transform orbitCenter = orbits[mainOrbit].Center.transform;
			return ( Mathf.Abs( Mathf.DeltaAngle( orbitCenter.rotation.eulerAngles.z, angle ) ) <= errorMargin );
		}
		return false;
	}

	/// <summary>
	/// Aplica una aceleracion angular a la orbita indicada.
	/// </summary>
	/// <param name="additiveAcceleration">Aceleracion</param>
	public virtual void AccelerateSatellite( float additiveAcceleration, int orbit )
	{
		if( orbits[orbit].Center != null )
		{
			orbits[orbit].Center.rigidbody.AddTorque( Vector3.back * additiveAcceleration * rotationSpeed );
		}
	}

	public virtual void AccelerateSatellite( float additiveAcceleration )
	{
		AccelerateSatellite( additiveAcceleration, mainOrbit );
	}

	public float GetRotation( int orbit )
	{
		if( orbits.Count == 0 )
			return 0;
		return orbits[orbit].Center.transform.rotation.eulerAngles.z;
	}

	public float GetRotation()
	{
		return GetRotation( mainOrbit );
	}

	public IEnumerator ChangeColor()
	{
		Material m = orbits[CurrentOrbit].Center.renderer.material;

		Color c = m.color;
		c.a = 1f;
		m.SetColor( "_TintColor", c );

		orbits[CurrentOrbit].ChangeSatellitesColor( c );

		ArtificialSatellite aSat = orbits[CurrentOrbit].Satellites[0];

		while( aSat.Reloading )
		{
			c.a = 1f - .8f * aSat.reloadCounter / aSat.reloadTime;
			m.color = c;

			yield return new WaitForSeconds( .05f );
		}
		c.a = .2f;
		m.color = c;
	}

	public void UpdateOrbitColor( int orbit )
	{
		ArtificialSatellite aSat = orbits[orbit].Satellites[0];
		Image img = orbits[orbit].Center.GetComponent<Image>();

		img.fillAmount = 1f - aSat.reloadCounter / aSat.reloadTime;
	}

	#endregion

	#region Orbit-Satllites Management

	private void CreateOrbits()
	{
		orbitLines = new List<GameObject>();
		for( int i = 0; i < orbitsGO.transform.childCount; i++ )
		{
			orbitLines.Add( orbitsGO.transform.GetChild( i ).gameObject );
		}

		for( int i = 0; i < orbitCount; i++ )
		{
			AddOrbit();
		}
	}

	public void RemoveOrbits()
	{
		foreach( Orbit o in orbits )
		{
			o.RemoveSatellites( destroySatellites: true );
			Destroy( o.Center );
		}
		orbits.Clear();
		ComputerInput.InputEnabled = false;
	}

	/// <summary>
	/// Anade una orbita nueva
	/// </summary>
	public void AddOrbit()
	{
		orbits.Add( new Orbit( orbitLines[orbits.Count], planetRadius + ( orbits.Count + 1 ) * satelliteOffset ) );
	}

	/// <summary>
	/// Anade un satelite a la orbita indicada
	/// </summary>
	/// <param name="orbit"></param>
	/// <param name="satellite"></param>
	public void AddSatellite( int orbit, ESatellite satellite )
	{
		AddSatellite( orbit, (int)satellite );
	}

	/// <summary>
	/// Anade un satelite a la orbita indicada
	/// </summary>
	/// <param name="orbit"></param>
	/// <param name="satellite"></param>
	public void AddSatellite( int orbit, GameObject satellite )
	{
		GameObject satInstance = (GameObject) Instantiate( satellite );
		orbits[orbit].AddSatellite( satInstance );
	}

	/// <summary>
	/// Anade un satelite a la orbita indicada.
	/// </summary>
	/// <param name="orbit">Orbita indicada</param>
	/// <param name="index">Indice del prefab segun el ESatellite correspondiente</param>
	public void AddSatellite( int orbit, int index )
	{
		EModules orbitModule = MeteorzHelper.Instance.SatelliteModule[(ESatellite) index];
		ModuleData module = DataManager.Instance.CurrentUser.Adventure.Stargen.ModDictionary[orbitModule];

		// Instanciar el primero
		GameObject satInstance = (GameObject) Instantiate( satellites[index].gameObject );
		int upgrades = ( (UpgradeableModuleData) module ).SetUpgrades( satInstance );

		orbits[orbit].AddSatellite( satInstance );
		// Instanciar el resto
		for( int i = 1; i < upgrades; i++ )
		{
			orbits[orbit].AddSatellite( (GameObject) Instantiate( satInstance ) );
		}

		orbits[orbit].SetSatelliteColorToOrbit();
	}

	/// <summary>
	/// Elimina una satelite en cualquier orbita del Control
	/// </summary>
	/// <param name="satellite"></param>
	public void RemoveSatellite( GameObject satellite )
	{
		foreach( Orbit o in orbits )
		{
			if( o.RemoveSatellite( satellite ) )
				break;
		}
	}

	#endregion

	#region Explosion methods

	/// <summary>
	/// Activa la explosion del planeta si hay cuarzo; si no, muestra el aviso
	/// </summary>
	public void ActivateExplosion()
	{
		if( Extractor.Instance.Quartz > 0 )
		{
			Camera camera = transform.parent.GetComponent<Camera>();
			Planet p = planet.GetComponent<Planet>();
			if( !p.waveActive )
				StartCoroutine( p.ExplosionActivation( camera ) );
		}
		else
		{
			NoQuartzWarning();
		}
	}

	public void CallExplosion( bool freeExplosion )
	{
		if( freeExplosion || Extractor.Instance.Quartz > 0 )
		{
			if( !freeExplosion )
			{
				StartCoroutine( Extractor.Instance.Planet.Pump() );
				Extractor.Instance.Quartz--;
			}
			SpawnExplosion();
			DataManager.Instance.SaveUser();
		}
		else
		{
			NoQuartzWarning();
		}
	}

	// Salta el aviso al anadir explosiones cuando no hay quartz suficiente
	private void NoQuartzWarning()
	{
		Planet p = planet.GetComponent<Planet>();
		StartCoroutine( p.Pump() );
	}

	// Genera la explosion (mediante el prefab 'orbitExplosion')
	private void SpawnExplosion()
	{
		// Lanza la explosion
		GameObject expl = (GameObject) Instantiate( orbitExplosion );
		expl.transform.position = new Vector3();
		NotifyWaveActivated();
	}

	#endregion

	#region Control Listeners

	/// <summary>
	/// Anade un observador
	/// </summary>
	/// <param name="listener"></param>
	public void AddControlListener( IControlListener listener )
	{
		if( !controlListeners.Contains( listener ) )
		{
			controlListeners.Add( listener );
		}
	}

	/// <summary>
	/// Elimina un observador
	/// </summary>
	/// <param name="listener"></param>
	public void RemoveControlListener( IControlListener listener )
	{
		controlListeners.Remove( listener );
	}

	/// <summary>
	/// Notifica a todos los observadores que se activo un satelite (incluida la ola)
	/// </summary>
	public void NotifySatelliteActivate()
	{
		foreach( IControlListener l in controlListeners )
		{
			l.SatelliteActivate();
		}
	}

	/// <summary>
	/// Notifica a todos los observadores que el contro ha finalizado su animacion de inicio
	/// </summary>
	public void NotifySatelliteReady()
	{
		foreach( IControlListener l in controlListeners )
		{
			l.SatelliteReady();
		}
	}

	/// <summary>
	/// Notifica a todos los observadores que se activo la ola
	/// </summary>
	public void NotifyWaveActivated()
	{
		foreach( IControlListener l in controlListeners )
		{
			l.WaveActivate();
		}
	}
	#endregion

	private IEnumerator BeginShower( float duration )
	{
		CallExplosion( true );
		// Wait a moment
		yield return new WaitForSeconds( 2f );

		// Change Generator options
		generator.ActiveGenerator = false;
		generator.pointToPlanet = false;
		generator.timeDelta /= 2;
		generator.maxQuadrant = 1;
		generator.minQuadrant = 1;
		generator.maxInitialForce *= 2f;
		float aux = generator.minInitialForce;
		generator.minInitialForce = generator.maxInitialForce;

		// Deactivate current level
		yield return StartCoroutine( SetCamera( shower: true ) );

		// Activate Shower!!
		generator.ActiveGenerator = true;

		// Wait for shower
		yield return new WaitForSeconds( duration );


		// Restore Generator options
		generator.ActiveGenerator = false;
		generator.pointToPlanet = true;
		generator.timeDelta *= 2;
		generator.maxQuadrant = 4;
		generator.minQuadrant = 1;
		generator.minInitialForce = aux;
		generator.maxInitialForce /= 2f;

		// Reactivate current Level
		yield return StartCoroutine( SetCamera( shower: false ) );
		generator.ActiveGenerator = true;
	}

	private IEnumerator SetCamera( bool shower )
	{
		float maxTime = 2.0f;
		float elapsedTime = 0.0f;

		Vector3 start = Camera.main.transform.position;
		Vector3 end = start;

		Vector2 centerStart = ComputerInput.center;
		Vector2 centerEnd;
		if( shower )
		{
			end.x += generator.visibleArea.width / 2;
			centerEnd = new Vector2( 0f, Screen.height / 2 );
		}
		else
		{
			end.x -= generator.visibleArea.width / 2;
			centerEnd = new Vector2( Screen.width / 2, Screen.height / 2 );
		}

		while( elapsedTime < maxTime )
		{
			float t = elapsedTime / maxTime;
			if( t > 1.0f )
				t = 1.0f;

			// Lerp cameras
			Vector3 pos = Vector3.Lerp( start, end, t );
			Camera.main.transform.position = pos;

			// Lerp Input
			ComputerInput.center = Vector2.Lerp( centerStart, centerEnd, t );

			yield return new WaitForEndOfFrame();
			elapsedTime += Time.deltaTime;
		}
		Camera.main.transform.position = end;
		ComputerInput.center = centerEnd;
	}

	#region Level functions

	public static float GetLevel( int energy )
	{
		return Mathf.Log10( energy / 750f + 1f ) * 27f / 1.75f;
	}

	public static float GetLevel()
	{
		return GetLevel( DataManager.Instance.CurrentUser.Adventure.Stargen.Energy );
	}

	public int GetTotalEnergyForLevel( int level )
	{
		return (int) ( ( Mathf.Pow( 10, level * 1.75f / 27f ) - 1 ) * 750f );
	}

	#endregion

}
