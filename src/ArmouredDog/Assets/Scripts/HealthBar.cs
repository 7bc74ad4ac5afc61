using UnityEngine;
using UnityEngine.UI;

//A health bar script for the health bar slider gameobject for the player, enemies, etc
public class HealthBar : MonoBehaviour
{
    //This keeps track of the gradient colours and provides a color from red-green
    //Allows bar to hold gradient and slider as an overall fill
    public Slider slider;
    public Gradient gradient;
    public Image fill;

    public void SetMaxHealth(int health)            
    {
        slider.maxValue = health;                       //Gets the max value out of x amount of health
        slider.value = health;                          //THis is the actual countdown value

        fill.color = gradient.Evaluate(1f);             //Colour of a full bar
    }
    public void SetHealth(int health)                   //Sets the HP and tracks the changes of the bar
    {
        slider.value = health;                          //Set the bar to the current health value

        fill.color = gradient.Evaluate(slider.normalizedValue);     //Getting a number from value to match 1 - current value == normalizing the value
                                                                    //This colours the current health with the gradient scale of from red to
                                                                    //healthy green
    }
    
}
