using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Mana of the Character, no negative values here
/// </summary>
public class ManaBar : MonoBehaviour
{
    //This keeps track of the gradient colours and provides a color from red-green
    //Allows bar to hold gradient and slider as an overall fill
    public Slider slider;                       
    public Gradient gradient;
    public Image fill;

    public void SetMaxMana(int Mana)            
    {
        slider.maxValue = Mana;                 //Maximum value on mana bar
        fill.color = gradient.Evaluate(1f);     //Gets the colour for max value
    }
    public void SetMana(int Mana)               //This function tracks of the mana and sets values overtime
    {
        slider.value = Mana;                    //Updates the mana bar of the player

        fill.color = gradient.Evaluate(slider.normalizedValue);                 //Colours the bar by the amount that is filled

    }
    
}
