using System.Collections;
using UnityEngine;

public class TouchElements : MonoBehaviour
{
    public PetManager petManager;

    public void PetTouchAnimation()
    {
        //if the pet is idle, means that is not other coroutine occurring
        //if the pet is negative, neutral, malnourished or there is a coroutine occurring the touch animations will be ignored
        if (petManager.pet.state == Pet.enState.idle)
        {
            StartCoroutine(TouchPetCoroutine());
        }
    }

    /*------------------------------------Coroutine----------------------------------------------*/
    
    //start the touch animation
    //if is angry, play the bite animation
    //else if is not angry, play the punch animation
    IEnumerator TouchPetCoroutine()
    {
        // Setting touching first blocks actions and further touches for the one-second animation.
        petManager.pet.state = Pet.enState.touching;

        if (petManager.pet.moodState == Pet.enMoodState.angry)
        {
            petManager.petAnimations.Play("bitting");
        }
        else
        {
            petManager.petAnimations.Play("punch");
        }

        yield return new WaitForSeconds(1);
        // Forces idle after one second even if another state was set meanwhile.
        petManager.pet.state = Pet.enState.idle;
    }
}
