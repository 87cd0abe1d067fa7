/*
 * Spawns the player dot chosen in DataStore and fits it to the game mode. On Awake it creates one
 * dot, at (0, -1.7) in Endless or at the origin otherwise. GameManager also calls CreateDot for
 * later dots.
 */
using UnityEngine;

public class DotCreator:MonoBehaviour {
    public GameObject[] TheDots;
    public Vector3 moveParams;
    // Use this for initialization
    private  void Awake(){
        var position = GameManager.Instance.gameType==GameType.Endless?
            new Vector3(0f,-1.7f):Vector3.zero;
        CreateDot(position);


    }

    /// <summary>
    /// moveParams packs x force, y force and minimum velocity in x, y, z; a nonzero z turns on
    /// constant movement. Endless dots get EndlessRespawn and a kinematic body.
    /// </summary>
    public GameObject SetGameModeDot(GameObject dot)
    {
        CharacterMove chmove = dot.GetComponent<CharacterMove>();
        chmove.moveForceX = moveParams.x;
        chmove.moveForceY = moveParams.y;
        chmove.minVelocity = moveParams.z;
        chmove.constantMove = moveParams.z!=0;

        if(GameManager.Instance.gameType==GameType.Endless)
        {
            dot.AddComponent<EndlessRespawn>();
            dot.GetComponent<Rigidbody2D>().isKinematic = true;
        }
        return dot;
    }

    public GameObject CreateDot(Vector3 position)
    {
        // DotType indexes TheDots directly, so it must be below TheDots.Length.
        GameObject dot = Instantiate(TheDots[DataStore.Instance.DotType], position, Quaternion.identity);
        return SetGameModeDot(dot);
    }
    

}
