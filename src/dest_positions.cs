using UnityEngine;

/// <summary>
/// Attack spots of a level: dest_pos for placed soldiers, and one list of spots per spawn id.
/// </summary>
public class dest_positions : MonoBehaviour
{
    public Transform[] dest_pos;
    public trans_array[] array_class_of_trans;

    [System.Serializable]
    public class trans_array
    {
        public Transform[] trasn;
    }
}
