/*
 * Foreground model whose Update raises Moved and whose Remove does nothing; this Update runs
 * through ForeGround or Foreground01 references.
 */
using System.Windows;
using GameHelper.Collisions;

namespace GuruguruEirin.Model
{
    public class Foreground01 : ForeGround
    {
        int substatus;

        public override void Update()
        {
            OnMoved(this);
        }

        public override void Remove()
        {
        }
    }
}
