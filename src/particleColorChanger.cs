/*
 * Every frame, in the editor as well as in play, copies each group's gradient onto the
 * color-over-lifetime module of every particle system in that group.
 */
using UnityEngine;
[ExecuteInEditMode]
public class particleColorChanger : MonoBehaviour
{
    [System.Serializable]
    public class colorChange{
        public string Name; // what we want to call it
        public ParticleSystem[] colored_ParticleSystem; // list of particle systems
        public Gradient customer_Gradient; // the color we want to customize
    }
    public colorChange[] colorChangeList;
    void Update()
    {
        for (int i = 0; i < colorChangeList.Length; i++)
        {
            for (int j = 0; j < colorChangeList[i].colored_ParticleSystem.Length; j++)
            {
                // The module is a struct that writes through to its particle system, so assigning
                // on this copy takes effect.
                var colorModule = colorChangeList[i].colored_ParticleSystem[j].colorOverLifetime;
                colorModule.color= colorChangeList[i].customer_Gradient;
            }
        }
    }
}
