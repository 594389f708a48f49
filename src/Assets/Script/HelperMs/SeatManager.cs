/*
 * Models one slot of a battle formation, linked to its middle and back slots. When a hero dies,
 * GetDieMS first pulls heroes forward through ChangeSeat. For a fight seat it then rewrites
 * GameManager's row targets for this side. The "Player" tag selects the player or enemy fields,
 * and Row 1 or 2 selects which field. Awake needs an object tagged "GameManager".
 */
using UnityEngine;

public class SeatManager : MonoBehaviour
{
    public int SeatNum;
    public bool FightSeat; //是否出战位  
    public bool Middle; //中间位
    public bool Back;
    public int Row;
    public SeatManager HeadSeat;
    public SeatManager MiddleSeat; //中间位
    public SeatManager BackSeat;
    public HeroManager MyHero;
    public Transform Root;
    public GameManager GameManager;
    public  GameObject GameObject;
    public  Transform Transform;
    public SeatManager OtherFightSeat;

    void Awake()
    {
        Transform = transform;
        GameObject = gameObject;
        Root = transform.root;
        GameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }


    /// <summary>
    /// ChangeSeat runs first, so MyHero is already the promoted hero or null. Both fight seats
    /// refresh their targets only when the other row has none. Otherwise this row's target is
    /// cleared.
    /// </summary>
    public void GetDieMS(HeroManager target)
    {
        ChangeSeat();
        if (FightSeat==false)
            return;
        if (TryChangeTarget())
        {              
            OtherFightSeat.ChangeTargets();
            ChangeTargets();
        }
        else
        {
            SetTargetNull();
        }
    }
    bool TrySetTargetNull()
    {
        if(FightSeat==false)
            return false;
        
        return true;
    }


    void SendMsToBackOne()
    {
        if (MiddleSeat.MyHero != null)
        {
        }
    }

    /// <summary>
    /// In a fight seat, an empty middle and back detach the dead hero. A middle hero steps forward,
    /// and when both are filled the back hero also moves into the middle. When only the back seat
    /// is filled, no branch changes anything.
    /// </summary>
    void ChangeSeat()
    {
        if (FightSeat)
        {
            if (BackSeat.MyHero == null && MiddleSeat.MyHero == null)
            {
                MyHero.Transform.parent = null;
                MyHero = null;
                return;
            }
            else if (MiddleSeat.MyHero != null && BackSeat.MyHero == null)
            {
                OpBackHasOne();
                return;
            }
            else if (BackSeat.MyHero != null && MiddleSeat.MyHero != null)
            {
                OpBackHasOne();
                MiddleSeat.MyHero = BackSeat.MyHero;
                MiddleSeat.MyHero.Transform.parent = MiddleSeat.transform;
                MiddleSeat.MyHero.RoleData.Seat = MiddleSeat.SeatNum;
                MiddleSeat.MyHero.RoleData.SeatManager = MiddleSeat;
                BackSeat.MyHero = null;
            }


        }
        else
        {
            // Unity's bool conversion tests whether the link is assigned. The promoted hero is
            // parented to MiddleSeat and takes MiddleSeat's number.
            if (MiddleSeat)
            {
                if (BackSeat.MyHero != null)
                {
                    HeroManager hero = MyHero;
                    MyHero = BackSeat.MyHero;
                    hero.Transform.parent = null;

                    MyHero.Transform.parent = MiddleSeat.transform;
                    MyHero.RoleData.Seat = MiddleSeat.SeatNum;
                    MyHero.RoleData.SeatManager = MiddleSeat;
                    BackSeat.MyHero = null;
                }
                else
                {
                    MyHero.Transform.parent = null;
                    MyHero = null;
                }
               
            }
            else if (BackSeat)
            {
                MyHero.Transform.parent = null;
                MyHero = null;
                
            }

            
        }
    }

    void SetTargetNull()
    {
        if (GameObject.CompareTag("Player"))
        {
            if (Row == 1)
            {
                GameManager.TargetPlayer1 = null;
            }

            else
            {
                GameManager.TargetPlayer2 = null;
            }
        }
        else
        {
            if (Row == 1)
            {
                GameManager.TargetEnemy1 = null;
            }

            else
            {
                GameManager.TargetEnemy2 = null;
            }
        }
    }

    /// <summary>
    /// Moves the middle hero into this seat and detaches the outgoing hero. The mover's RoleData is
    /// updated so it reports its new slot.
    /// </summary>
    void OpBackHasOne()
    {
        HeroManager hero = MyHero;
        MyHero = MiddleSeat.MyHero;
        hero.Transform.parent = null;
        MyHero.Transform.parent = transform;
        MyHero.RoleData.Seat = SeatNum;
        MyHero.RoleData.SeatManager = this;
        MiddleSeat.MyHero = null;
    }

    /// <summary>
    /// True only for a fight seat whose opposite row on the same side currently has no target.
    /// </summary>
    bool TryChangeTarget()
    {
        if (FightSeat==false)
            return false;
        if (GameObject.CompareTag("Player"))
        {
            if (Row == 1 && GameManager.TargetPlayer2 == null)
                return true;
            if (Row == 2 && GameManager.TargetPlayer1 == null)
                return true;
        }
        else
        {
            if (Row == 1 && GameManager.TargetEnemy2 == null)
                return true;
            if (Row == 2 && GameManager.TargetEnemy1 == null)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Writes MyHero, which may be null, into this side's slot for this row.
    /// </summary>
    public void ChangeTargets()
    {
        if (GameObject.CompareTag("Player"))
        {
            if (Row == 1)
            {
                GameManager.TargetPlayer1 = MyHero;
            }
                
            else
            {
                GameManager.TargetPlayer2 = MyHero;
            }
        }
        else
        {
            if (Row == 1)
            {
                GameManager.TargetEnemy1 = MyHero;
            }
                
            else
            {
                GameManager.TargetEnemy2 = MyHero;
            }
        }
    }
}
