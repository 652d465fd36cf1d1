/*
 * Visual item for one boss Piece. Its constructor builds a child item for each occupied
 * attachment, then fetches the piece's 3D model from a pool keyed by piece name. The static
 * constructor builds one pool per piece definition. Each update writes the piece's health fraction
 * into the model material's first float parameter. Release returns the model to its pool and
 * releases the child items, so an item must be released before it is dropped, or its model is lost
 * to the pool.
 */
using System;
using Microsoft.Xna.Framework;
using Quasar;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Logic;
using Quasar.GameUtils.Meshes;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.Input;
using Quasar.Language;
using InfinityDanger.Logic;
using InfinityDanger.Logic.Boss;
using Quasar.GameUtils.Logic;
using System.Collections.Generic;

namespace InfinityDanger.Items.Game
{
  internal class PieceItem : AttachableItem
  {
    static PieceItem()
    {
      // 24 is passed for pieces eligible for random selection and 8 for the rest.
      pools = new Dictionary<string, CustomPool<RenderItem>>(PieceDefinitionManager.Pieces.Count);

      foreach (var p in PieceDefinitionManager.Pieces)
        pools.Add(p.Key, new CustomPool<RenderItem>(new ModelPool(p.Value.Model), p.Value.EligibleForRandom ? 24 : 8));
    }

    /// <summary>
    /// Calling this empty method forces the static constructor to run, so the model pools can be
    /// built at a chosen time rather than on first use.
    /// </summary>
    public static void Initialize ()
    {

    }

    private class ModelPool : ICreator<RenderItem>
    {
      string path;

      public ModelPool (string path)
      {
        this.path = path;
      }

      public RenderItem Create ()
      {
        return ModelLoader.LoadModelDefinition(path);
      }
    }

    private static Dictionary<string, CustomPool<RenderItem>> pools;

    public PieceItem(Stage stage, Piece piece)
      : base (stage, piece)
    {
      this.piece = piece;

      foreach (var a in piece.Attachments)
      {
        if (a.AttachedItem != null)
        {
          var item = AttachableItem.GetAttachableItem(stage, a.AttachedItem);
          attachables.Add(item);
          base.addChild(item);
        }
      }

      // piece.Name must be a key of PieceDefinitionManager.Pieces, or the lookup throws
      // KeyNotFoundException.
      pieceModel = pools[piece.Name].Fetch();
      // A scale of -1 mirrors the model on X for FlipX and on Z for FlipY.
      pieceModel.Transform.Scale = new Vector3(piece.FlipX ? -1 : 1f, 1f, piece.FlipY ? -1 : 1f);

      this.addChild(pieceModel);
    }

    protected override void DoUpdate ()
    {
      // Health 30 of MaxHealth 120 writes 0.25; a MaxHealth of 0 makes the float division give
      // infinity or NaN.
      pieceModel.Mesh.FirstMaterial.FloatParameters[0] = attachable.Health / (float)attachable.MaxHealth;

      base.DoUpdate();
    }

    public override void Release ()
    {
      // Clearing piece makes a repeat Release skip inserting the model again, though the child
      // items are still released each time.
      if (piece != null)
      {
        pools[piece.Name].Insert(pieceModel);

        piece = null;
        pieceModel = null;
      }

      foreach (var a in attachables)
      {
        a.Release();
      }
    }

    private List<AttachableItem> attachables = new List<AttachableItem>(4);
    private Piece piece;
    private RenderItem pieceModel;
  }
}
