using UnityEngine;
using System.Collections.Generic;

public class Orbit {
	
	/// <summary>
	/// Satélites pertencentes a esta órbita.
	/// </summary>
	private List<ArtificialSatellite> satellites;
	/// <summary>
	/// O astro que abriga esta órbita.
	/// </summary>
	private GameObject center;
	/// <summary>
	/// A distância em relação ao centro.
	/// </summary>
	private float offset;
	
	public Orbit(GameObject center, float offset)
	{
		this.offset = offset;
		this.satellites = new List<ArtificialSatellite>();
		this.center = center;
	}
	
	/// <summary>
	/// Adiciona um novo satélite à órbita.
	/// </summary>
	/// <param name="go">Satélite.</param>
	public void AddSatellite(GameObject go)
	{
		satellites.Add(go.GetComponent<ArtificialSatellite>());
        
        // Caso seja um do tipo portal, não crie um twin. Crie uma cópia
        // dele na órbita, e faça-o twin desta segunda instância.
        if (go.GetComponent<ArtificialSatellite>() is PortalSatellite)
        {
            // Cria uma instância deste satélite.
            GameObject instance = Object.Instantiate(go) as GameObject;
            satellites.Add(instance.GetComponent<ArtificialSatellite>());

            // Hackeado.
            // Defina o mesmo planeta que o primeiro.
            instance.transform.parent = center.transform;

            PortalSatellite portal1 = go.GetComponent<PortalSatellite>();
            PortalSatellite portal2 = instance.GetComponent<PortalSatellite>();
            portal1.twin = portal2;
            portal2.twin = portal1;
        }
			
		go.transform.parent = center.transform;
		OrganizeSatellites();
	}

    public void SetSatelliteColorToOrbit()
    {
        if (satellites.Count > 0)
        {
            Color c = satellites[0].renderer.material.GetColor("_TintColor");
            c.a = 0.8f;
            center.GetComponent<UnityEngine.UI.Image>().color = c;
        }
    }
	
    public bool RemoveSatellite(GameObject go)
    {
        ArtificialSatellite asat = go.GetComponent<ArtificialSatellite>();
        if (satellites.Contains(asat))
        {
            satellites.Remove(go.GetComponent<ArtificialSatellite>());
            return true;
        }
        return false;
    }

    public void RemoveSatellites(bool destroySatellites)
    {
        if (destroySatellites)
        {
            foreach (ArtificialSatellite asat in satellites)
            {
                asat.DestroySatellite();
            }
        }
        satellites.Clear();
    }
	
	/// <summary>
	/// Organiza os satélites em sua respectiva posição na órbita.
	/// </summary>
	private void OrganizeSatellites()
	{
		float rotation = 0;
		float angles = 360f / satellites.Count;
		foreach (ArtificialSatellite asat in satellites)
		{
			asat.transform.localPosition = new Vector3(0, offset, 0);
			asat.transform.RotateAround(Center.transform.position, Vector3.forward, rotation);
			rotation += angles;
			asat.SetRotation();

            Vector3 posit = asat.transform.position;
            posit.z = 0;
            asat.transform.position = posit;
		}
	}

    /// <summary>
    /// Ativa o satélite.
    /// É responável pelo "Tiro".
    /// </summary>
    /// <returns>Se o tiro foi disparado.</returns> 
    public bool Activate()
    {
        bool fired = false;
        foreach (ArtificialSatellite asat in satellites)
        {
            fired = asat.Shoot() || fired; 
        }
        return fired;
    }
    
    public void Deactivate()
    {
        foreach (ArtificialSatellite asat in satellites)
        {
            if (asat is ContinuousSatellite)
            {
                ((ContinuousSatellite)asat).Deactivate();
            }
        } 
    }

    public void ChangeSatellitesColor(Color c)
    {
        foreach (ArtificialSatellite asat in satellites)
        {
            asat.renderer.material.SetColor("_TintColor", c);
        }
    }

    public GameObject Center
    {
    	get { return center; }
    	set { center = value; }
    }
	
	public List<ArtificialSatellite> Satellites
	{
		get { return satellites; }
	}

    public float Offset
    {
        get { return offset; }
        set { offset = value; }
    }

}
