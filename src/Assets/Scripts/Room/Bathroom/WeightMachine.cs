/*
 * Turns a scale needle to a random angle when an item lands on this container and back to zero
 * when it is removed. The range of the angle depends on the character type.
 */
using UnityEngine;

namespace Zalmera{
public class WeightMachine : MonoBehaviour
{
    public Container con;
    public int minAngle;
    public int maxAngle;
    public Transform rotate;

	void Start ()
    {
        con = GetComponent<Container>();
        con.OnReceivedObject += HandleReceivedObject;
        con.OnRemovedObject += HandleRemovedObject;
    }

    void HandleReceivedObject (PickController pc)
    {
        // The received object must carry a CharController. Teens draw between -40 and -90,
        // children between minAngle and -50, and every other type between -80 and maxAngle.
        if(pc.GetComponent<CharController>().CharType == CharController.CharacterType.TEENBOY || pc.GetComponent<CharController>().CharType == CharController.CharacterType.TEENGIRL){
            rotate.localEulerAngles = new Vector3(0,0,Random.Range(-40,-90));
        }else if(pc.GetComponent<CharController>().CharType == CharController.CharacterType.GIRL || pc.GetComponent<CharController>().CharType == CharController.CharacterType.BOY){
            rotate.localEulerAngles = new Vector3(0,0,Random.Range(minAngle,-50));
        }else{
            rotate.localEulerAngles = new Vector3(0,0,Random.Range(-80,maxAngle));
        }
    }

    void HandleRemovedObject (PickController pc)
    {
        rotate.localEulerAngles = new Vector3(0,0,0);
    }

}
}
