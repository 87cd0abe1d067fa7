/*
 * Remembers where the dot last touched a Respawn-tagged trigger.
 */
using UnityEngine;

public class EndlessRespawn : MonoBehaviour {
    /// <summary>
    /// Starts at the Endless spawn point that DotCreator uses.
    /// </summary>
    public Vector3 position = new Vector3(0f,-1.7f);

	void OnTriggerEnter2D(Collider2D col){
		if (col.CompareTag ("Respawn")) {

			position =  col.gameObject.transform.position ;
			
		}
	}
}
