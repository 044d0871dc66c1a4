/*
 * Model for the Reisen character; its substatus picks the arm pose the matching sprite shows, and
 * Update only raises Moved.
 */
namespace GuruguruEirin.Model.Characters
{
    public class Reisen : BaseObject
    {
        /// <summary>
        /// 内部で使うステータス
        /// </summary>
        public int substatus;

        public Reisen()
        {
           
        }

        public override void Remove()
        {
        }

       
        public override void Update()
        {
            // base.Update raises Moved.
            base.Update();
        }
    }
}
