using UnityEngine.UI;
using UnityEngine;

public class WeaponHealth_Handler : MonoBehaviour
{
    //Weapon health
    [SerializeField] private int totalWeapon_Health;

    public bool haveWeapon = false;

    public void setHealth(int health)
    {
        totalWeapon_Health = health;
    }
    public int getHealth()
    {
        return totalWeapon_Health;
    }

    //Determines how much weapon health is deleted, Decrease to health
    public void weaponCollided(int damage)
    {
        totalWeapon_Health -= damage;

        // Zero or below destroys the weapon, e.g. 5 health minus 7 damage gives -2.
        if (totalWeapon_Health < 1)//Destroy weapon if health is less than=0 
        {
            destroyWeapon();
        }
    }

    private void destroyWeapon()
    {
        // Cleared first because Destroy removes the object only at the end of the frame.
        haveWeapon = false;
        Destroy(this.gameObject);
    }
}
