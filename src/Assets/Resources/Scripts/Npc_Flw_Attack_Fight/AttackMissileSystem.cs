using Assets.FIGHT.Scripts.Fight;
using UnityEngine;

/// <summary>
/// Start and Update have empty bodies, so attaching this component adds no behaviour.
/// </summary>
public class AttackMissileSystem : MonoBehaviour
{


    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
