/*
 * Short-lived object that asks to be removed once its frame counter passes 40, by queuing itself
 * on GameScreen's deletion list.
 */
namespace GuruguruEirin.Model.Effect
{
    public class Effect : BaseObject
    {
        private int substatus;
        /// <summary>
        /// æ›´æ–°
        /// </summary>
        public void Update()
        {
            // The counter is checked before it is incremented, so the first removal request comes
            // on the 42nd Update.
            if (substatus > 40)
            {
                Remove();
            }
            substatus++;
        }

        /// <summary>
        /// ã‚²ãƒ¼ãƒ ã‚ªãƒ–ã‚¸ã‚§ã‚¯ãƒˆã®ç ´æ£„ç”¨ãƒªã‚¹ãƒˆã«ç™»éŒ²
        /// </summary>
        public override void Remove()
        {
            GameScreen.Instance.InstancesEffect2Del.Add(this);
        }
    }
}
