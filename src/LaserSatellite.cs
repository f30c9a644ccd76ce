/*
 * Continuous laser. TurnOn starts it unless it is reloading or already on, and each Update then
 * draws the beams and raycasts them, damaging meteors once per frame. Start builds a shared line
 * template named laserBase once, found by name, and clones one line per beam under the satellite.
 * lasers must be set before Start, because the arrays are sized from it.
 */
using UnityEngine;
 

public class LaserSatellite: ContinuousSatellite {
	public float	range, laserWidth, damage, refreshRate;
	public int lasers;
	public bool pierce;
	public Material laserMat;
	public Color laserColor = Color.white;

	
	//---------------Privates--------------//
	private GameObject[] points;
	private GameObject[] lastHit;
	private Vector3[] lastPoint;
	private Transform tSatellite;
	
	//---------------Methods---------------//
	
	//----MonoBehaviour----//
	
	public override void Start(){
		base.Start ();
		if (points == null) {
						points = new GameObject[lasers];
			GameObject laserBase = GameObject.Find("laserBase");
			if(laserBase == null){
				laserBase = new GameObject();
				laserBase.name = "laserBase";
				laserBase.AddComponent<LineRenderer>();
				LineRenderer lr = laserBase.GetComponent<LineRenderer>();
				lr.SetVertexCount(2);
				lr.useWorldSpace = true;
				
				lr.SetWidth(laserWidth, laserWidth);
				Color c = laserColor;
				// The line starts transparent and reaches laserColor at its second point, next to
				// the satellite, so beams fade towards their far end.
				c.a = 0;
				lr.SetColors(c, laserColor);
				lr.material = laserMat;
			}
						for (int i = 0; i< lasers; i++) {
								points [i] = Instantiate (laserBase) as GameObject;
								points[i].transform.parent = this.transform;
								points[i].name = "laser "+i;
						}
		}
		activatedSatellite = false;
		Reloading = false;
		lastHit = new GameObject[lasers];
		lastPoint = new Vector3[lasers];
	}
	public override void Update(){
		Render (activatedSatellite);
		if (activatedSatellite) {
			ShootLaser();
		}
		base.Update ();
	}
	//---Satellite----//
	public override bool TurnOn(){
		if (!Reloading && !activatedSatellite) {
						activatedSatellite = true;
						return true;
				}
		return false;
	}
	
	private void ShootLaser(){
		for (int i = 0; i<lasers; i++) {
			// The i-th beam is -right turned i+1 steps of 180/(lasers+1) degrees about forward,
			// which spreads the beams over a half-turn: 3 lasers give 45° steps, so beams at 45°,
			// 90° and 135°.
			Quaternion q = Quaternion.AngleAxis(-180f/(lasers+1),transform.forward);
			Vector3 v = q*(transform.right*-1);
			for (int j = 0; j<i; j++) {
				v = q * v;
			}
			Ray ray = new Ray(transform.position, v.normalized);
			RaycastHit[] hits = Physics.RaycastAll(ray,range);
			if(hits.Length >0){
				// Hits are scanned in the order RaycastHelper returns. Each meteor found takes
				// damage, but without pierce only the first does, and its hit point is kept for
				// drawing.
				lastHit[i] = null;
				hits = RaycastHelper.SortByDistance(hits, gameObject);
				for( int j = 0; j<hits.Length ; j++){
					if(hits[j].collider.gameObject.CompareTag(ETags.Meteor.ToString())){
						lastHit[i] = hits[j].collider.gameObject;
						lastPoint[i] = hits[j].point;
						lastHit[i].GetComponent<Meteor>().TakeDamage(damage,this.gameObject);
						if(!pierce)
							break;
					}
				}
				if(lastHit[i] != null && !lastHit[i].tag.Equals(ETags.Meteor.ToString()))
					lastHit[i] = null;
			}else{
				lastHit[i] = null;
			}
		}
	}
	
	void Render(bool render){
		if (render) {
			for(int i = 0 ; i < lasers; i++){
				points[i].GetComponent<LineRenderer>().enabled = true;
				// A non-piercing beam that hit a meteor still having a collider ends at the hit
				// point; otherwise it is drawn to full range.
				if(lastHit[i] != null && !pierce && lastHit[i].collider!=null){
					Vector3 dest = lastPoint[i];
					points[i].GetComponent<LineRenderer>().SetPosition(0,dest);
					points[i].GetComponent<LineRenderer>().SetPosition(1,transform.position +  Vector3.forward*0.5f);
				}else{
					Quaternion q = Quaternion.AngleAxis(-180f/(lasers+1),transform.forward);
					Vector3 v = q*(transform.right*-1);
					for(int j =0 ; j<i; j++){
						v = q*v;
					}
					points[i].GetComponent<LineRenderer>().SetPosition(0,transform.position + v.normalized* range);
					points[i].GetComponent<LineRenderer>().SetPosition(1,transform.position + Vector3.forward*0.5f);
				}

			}
		} else {
			for(int i = 0; i<lasers;i++)
			 points[i].GetComponent<LineRenderer>().enabled = false;
						 
		}
	}

	public void RemoveLasers(){
		foreach (GameObject go in points) {
						Destroy(go);
				}
	}

	public override ESatellite GetSatelliteEnum(){
		return ESatellite.Laser;
	}
	public override void Deactivate(){
		activatedSatellite = false;
		base.Deactivate();
	}
}
