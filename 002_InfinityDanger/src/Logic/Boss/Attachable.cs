/*
 * Base for the parts of a boss that hang on attachment points. It holds a 2D transform, health, an
 * alive or dead state, flip flags and an optional sibling link. Update reparents the transform to
 * the attachment point's transform, or to identity when detached, then runs the subclass DoUpdate
 * while the part is alive. Die marks the part dead once and raises OnDie. When asked, Die also
 * reports the death to the parent piece, and reports the sibling's death to the parent's sibling
 * piece. A new part starts dead, so Reset must run before Update does anything.
 */
using Microsoft.Xna.Framework;
using Quasar.Global;

namespace InfinityDanger.Logic.Boss
{
  internal abstract class Attachable
  {

    /// <summary>
    /// The link goes both ways, and exactly one of the pair is marked as the big sibling.
    /// </summary>
    public static void SetSiblings (Attachable bigSibling, Attachable smallSibling)
    {
      bigSibling.sibling = smallSibling;
      smallSibling.sibling = bigSibling;

      bigSibling.isBigSibling = true;
      smallSibling.isBigSibling = false;
    }

    public Transform2D Transform
    {
      get { return transform; }
    }

    public Attachable Sibling
    {
      get { return sibling; }
    }

    public bool IsBigSibling
    {
      get { return isBigSibling; }
    }

    public Vector3 WorldPosition
    {
      get { return stage.WorldPosition(transform.WorldTranslation); }
    }

    public Vector3 CenterWorldPoint
    {
      get
      {
        Vector2 p;
        // centerPoint is in local space; it goes through this transform and then the stage's
        // mapping into world space.
        transform.TransformPoint(ref centerPoint, out p);
        return stage.WorldPosition(p);
      }
    }

    public Matrix3 RelativeTransform
    {
      get
      {
        if (attachedPoint == null)
          return transform.Matrix;

        // When attached, the local matrix is composed with the attachment point's matrix in that
        // order; matrix products are not commutative, so swapping the operands changes the result.
        return transform.Matrix * attachedPoint.Transform.Matrix;
      }
    }

    public Stage Stage
    {
      get { return stage; }
    }

    public bool IsAlive
    {
      get { return state == AttachableState.Alive; }
    }

    public AttachableState State
    {
      get { return state; }
    }

    public AttachmentPoint AttachedPoint
    {
      get { return attachedPoint; }
    }

    public bool FlipX
    {
      get { return flipX; }
    }

    public bool FlipY
    {
      get { return flipY; }
    }

    public event AttachableHandler OnDie;

    protected Transform2D transform = new Transform2D();

    protected Attachable sibling;
    
    /// <summary>
    /// Starting dead keeps Update from running DoUpdate until Reset is called.
    /// </summary>
    protected AttachableState state = AttachableState.Dead;

    private bool isBigSibling;

    protected Vector2 centerPoint;

    public Attachable (Stage stage, bool flipX, bool flipY)
    {
      this.flipX = flipX;
      this.flipY = flipY;
      this.stage = stage;
    }

    public void Attach (AttachmentPoint point)
    {
      attachedPoint = point;
    }

    public void Detach ()
    {
      attachedPoint = null;
    }

    public abstract void Damage (int damage);

    public int Health
    {
      get { return health; }
    }

    public int MaxHealth
    {
      get { return maxHealth; }
    }

    

    public virtual void Die (bool notifyParent)
    {
      // Only the first call has any effect; later calls raise no event and notify no parent.
      if (state != AttachableState.Dead)
      {
        state = AttachableState.Dead;

        if (OnDie != null)
          OnDie(this);

        if (notifyParent && attachedPoint != null && attachedPoint.ParentPiece != null)
        {
          // The parent is told with false and the parent's sibling with true. The parent's sibling
          // must be a Piece, or the cast throws.
          attachedPoint.ParentPiece.ChildDead(this, false);
          if (attachedPoint.ParentPiece.Sibling != null)
            ((Piece)attachedPoint.ParentPiece.Sibling).ChildDead(this.Sibling, true);
        }
      }
    }

    public virtual void Reset ()
    {
      state = AttachableState.Alive;
    }

    public void Update ()
    {
      if (IsAlive)
      {
        if (attachedPoint != null)
        {
          // The parent is set again every frame, so the part follows its attachment point as that
          // point moves.
          transform.Parent = attachedPoint.Transform;
        }
        else
          transform.Parent = Matrix3.Identity;

        DoUpdate();
      }
    }

    protected abstract void DoUpdate ();

    protected Stage stage;

    protected AttachmentPoint attachedPoint;

    private bool flipX;
    private bool flipY;

    protected int health;
    protected int maxHealth;

    public enum AttachableState
    {
      Alive,
      Dead
    }

    public delegate void AttachableHandler (Attachable core);
  }
}
