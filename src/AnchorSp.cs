using UnityEngine;

public class AnchorSp : MonoBehaviour {

	public EMyAnchorSpType m_anchor = EMyAnchorSpType.e_left;

	// Use this for initialization
	void Start () 
	{
		// Requires AnchorSpManager to have run Awake first; its layout positions are read then.
		AnchorSpManager.Instance.setPosition( gameObject , m_anchor );
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
