/*
 * Fills the player's health bar image when an OnHealthChanged event names this character.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MelraTo.ThirdPersonSystem.UI
{
    public class HealthBarUIManager : MonoBehaviour
    {
        [SerializeField]
        private HealthManager m_Character;
        [SerializeField]
        private Image m_HealhtBarImage;

        private void Awake()
        {
            // Without an assigned character, the object tagged Player is used.
            if (m_Character == null)
                m_Character = GameObject.FindGameObjectWithTag("Player").GetComponent<HealthManager>();

            GlobalEvents.AddEvent("OnHealthChanged", UpdateHealthBar);
        }

        private void UpdateHealthBar(GameObject obj, object currentHealth)
        {
            if (obj != m_Character.gameObject)
                return;

            // The parameter must be a boxed float for this cast to succeed; with 25 of 100 health
            // the bar fills to 0.25.
            m_HealhtBarImage.fillAmount = (float)currentHealth / m_Character.MaximumHealth;
        }
    }
}
