/*
 * UI components that keep a texture, sprite or raw unit in step with reactive properties that
 * callers set. Most icons derive from TextureIcon<PK>, whose Awake maps each ID to a texture
 * stream and uses Switch so a newer ID cancels a load still pending for an older one. Subclasses
 * supply only the ID property and the asset path, and LogoIcon also changes how a loaded texture
 * is applied. Subscriptions are made in Awake and ended in OnDestroy, where subclasses call the
 * base before disposing their own property.
 */
namespace DRADELOR.UI
{
    using System;
    using System.Linq;
    using UnityEngine;
    using UniRx;
    using DRADELOR.Model;

    /// <summary>
    /// Shows the texture that LineIcon.GetTexture returns for the current MID and URL, fetched only
    /// after the UITexture next renders.
    /// </summary>
    public class FriendIcon : MonoBehaviour
	{
		[SerializeField]
        protected UITexture texture;

		/// <summary>
		/// Read when a render arrives, not when the URL is set, so the fetch uses whatever MID is
		/// current at that moment.
		/// </summary>
		private string MID = string.Empty;
		private IDisposable disposable;
        private ReactiveProperty<string> ImageURL = new ReactiveProperty<string>();

		/// <summary>
		/// Setting the same URL again does not restart the fetch, because ReactiveProperty skips
		/// values equal to its current one.
		/// </summary>
		public void SetImage(string mid, string url)
		{
			this.MID = mid;
			this.ImageURL.Value = url;
		}

        protected virtual void Awake()
		{
			// Ties disposal of the property to this GameObject's destruction.
			this.ImageURL.AddTo(this);

			if (this.texture != null)
			{
				// The current URL (null before SetImage) is emitted on subscription. SelectMany
				// gives every URL its own one-shot render wait, and the later Switch keeps only
				// the newest GetTexture stream. The FromEvent adapter wraps the parameterless
				// handler in the OnRenderCallback delegate and ignores its argument.
				this.disposable = this.ImageURL
					.SelectMany((string url) => Observable.FromEvent<UIDrawCall.OnRenderCallback>(h => m => h(), h => this.texture.onRender += h, h => this.texture.onRender -= h)
						.Take(1)
						.Select(_ => url)
					)
					.Select(url => SydaBex.Line.LineIcon.GetTexture(this.MID, url, this))
					.Switch()
                    .Subscribe(itemTexture => this.texture.mainTexture = itemTexture);
			}
		}

        protected virtual void OnDestroy()
        {
            if (this.disposable != null)
            {
                this.disposable.Dispose();
            }

            if (this.texture != null)
            {
                // Assigning null drops every handler on this texture's onRender, not only the ones
                // added here.
                this.texture.onRender = null;
            }
        }

        /// <summary>
        /// Unity calls Reset in the editor when the component is added or reset; it picks up the
        /// UITexture on the same GameObject.
        /// </summary>
        protected virtual void Reset()
        {
            texture = GetComponent<UITexture>();
        }
    }

    /// <summary>
    /// Appends the grade number to fixed sprite prefixes. For example, Grade 3 gives IconMsBg3 and
    /// IconMsFrame3. The initial value 0 is applied in Awake, before any grade is set.
    /// </summary>
    public class GradeIcon : MonoBehaviour
    {
        [SerializeField]
        public UISprite background;

        [SerializeField]
        public UISprite frame;

        private ReactiveProperty<int> grade = new ReactiveProperty<int>();

        public ReactiveProperty<int> Grade
        {
            get
            {
                return this.grade;
            }
        }

        private void Awake()
        {
            // Neither sprite is null-checked, so both fields must be assigned before Awake.
            this.Grade
                .Subscribe(i =>
                {
                    this.background.spriteName = "IconMsBg" + i.ToString();
                    this.frame.spriteName = "IconMsFrame" + i.ToString();
                })
                .AddTo(this);
        }

        private void OnDestroy()
        {
            this.grade.Dispose();
        }

    }

    /// <summary>
    /// With no design-time texture, ItemId 0 leaves the icon empty and loads nothing.
    /// </summary>
    public class ItemIcon : TextureIcon<int>
    {
        public ReactiveProperty<int> ItemId = new ReactiveProperty<int>();

        protected override IReadOnlyReactiveProperty<int> ID
        {
            get { return this.ItemId; }
        }

        protected override string GetPath(int id)
        {
            return Path.ToItemIconTexture(id);
        }

        protected override void OnDestroy()
        {
            // The base runs first, so the load pipeline unsubscribes before the property it
            // observes is disposed.
            base.OnDestroy();
            this.ItemId.Dispose();
        }
    }

    /// <summary>
    /// Keyed by an int array. Each loaded texture is resized to fit within the UITexture's size at
    /// Awake while keeping its aspect ratio.
    /// </summary>
    public class LogoIcon : TextureIcon<int[]>
    {
        public ReactiveProperty<int[]> SeriesId = new ReactiveProperty<int[]>();

        public int depth
        {
            get { return this.texture.depth; }
            set { this.texture.depth = value; }
        }

        /// <summary>
        /// Bounding box taken from the UITexture in Awake; stays 0 when no texture is assigned.
        /// </summary>
        private int maxWidth;
        private int maxHeight;

        protected override IReadOnlyReactiveProperty<int[]> ID
        {
            get { return this.SeriesId; }
        }

        protected override void Awake()
        {
            // The base subscribes before the bounds are read. In placeholder mode, the placeholder
            // reaches OnSetTexture at once while both bounds are still 0, so its size is left
            // unchanged.
            base.Awake();

            if (this.texture != null)
            {
                this.maxWidth = this.texture.width;
                this.maxHeight = this.texture.height;
            }
        }

        /// <summary>
        /// Worked example with bounds 200x100. A 400x100 texture gives scaleHeightWidth 400 and
        /// scaleWidthHeight 50; 400 is not below 200, so the size becomes 200x50. A 100x200 texture
        /// gives 50 and 400, so the size becomes 50x100.
        /// </summary>
        protected override void OnSetTexture(Texture t)
        {
            if (t != null)
            {
                // Alpha is zeroed during the swap and then set to 1, so any alpha set elsewhere is
                // overwritten.
                this.texture.alpha = 0f;
                this.texture.mainTexture = t;

                var scaleHeightWidth = (int)(this.maxHeight * ((float)t.width / t.height));
                var scaleWidthHeight = (int)(this.maxWidth * ((float)t.height / t.width));

                // A zero here means the bounds were still 0 or the ratio truncated to 0; the
                // current dimensions are then kept.
                if (scaleHeightWidth != 0 && scaleWidthHeight != 0)
                {
                    // Fit to full height when the width that gives still fits inside maxWidth;
                    // otherwise fit to full width.
                    if (scaleHeightWidth < this.maxWidth)
                    {
                        this.texture.SetDimensions(scaleHeightWidth, this.maxHeight);
                    }
                    else
                    {
                        this.texture.SetDimensions(this.maxWidth, scaleWidthHeight);
                    }
                }

                this.texture.alpha = 1f;
            }
            else
            {
                this.texture.mainTexture = null;
            }
        }

        protected override string GetPath(int[] id)
        {
            // A null or empty array yields null, which both pipeline modes treat as nothing to
            // load.
            return id != null && id.Length > 0
                ? Path.ToSeriesLogoTexture(id)
                : null;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.SeriesId.Dispose();
        }
    }

    /// <summary>
    /// Same shape as ItemIcon; only the path builder differs.
    /// </summary>
    public class PartsIcon : TextureIcon<int>
    {
        public ReactiveProperty<int> PartsId = new ReactiveProperty<int>();

        protected override IReadOnlyReactiveProperty<int> ID
        {
            get { return this.PartsId; }
        }

        protected override string GetPath(int id)
        {
            return Path.ToPartsIconTexture(id);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.PartsId.Dispose();
        }
    }

    /// <summary>
    /// Same shape as ItemIcon, using the pilot path builder.
    /// </summary>
    public class PilotIcon : TextureIcon<int>
    {
        public ReactiveProperty<int> PilotId = new ReactiveProperty<int>();

        protected override IReadOnlyReactiveProperty<int> ID
        {
            get { return this.PilotId; }
        }

        protected override string GetPath(int id)
        {
            return Path.ToPilotIconTexture(id);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.PilotId.Dispose();
        }
    }

    /// <summary>
    /// Same shape as ItemIcon, using the ship path builder.
    /// </summary>
    public class ShipIcon : TextureIcon<int>
    {
        public ReactiveProperty<int> ShipID = new ReactiveProperty<int>();

        protected override IReadOnlyReactiveProperty<int> ID
        {
            get { return this.ShipID; }
        }

        protected override string GetPath(int id)
        {
            return Path.ToShipIconTexture(id);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.ShipID.Dispose();
        }
    }

    /// <summary>
    /// Drives a UIRawUnit from a ship ID instead of loading a flat texture.
    /// </summary>
    [RequireComponent(typeof(UIRawUnit))]
    public class ShipTexture : HoldCharacterIconPrefab
    {
        public readonly ReactiveProperty<int> ShipID = new ReactiveProperty<int>();
        [SerializeField]
        private UIRawUnit rawUnit;

        public UIRawUnit RawUnit {
            get { return this.rawUnit; }
        }

        private IDisposable disposable;

        protected virtual void Awake()
        {
            this.ShipID.AddTo(this);

            // Runs at once with 0 in Awake, so the unit starts hidden and SetHoldPopup receives
            // null.
            this.ShipID
            .Subscribe(id =>
            {
                if (id != 0)
                {
                    // Linear search of UserShipList; passes null when the user holds no ship with
                    // this ID.
                    this.SetHoldPopup(LocalUser.Instance.UserShipList.FirstOrDefault(ms => ms.ID == id));

                    this.rawUnit.MSID.Value = id;
                    this.rawUnit.alpha = 1;
                }
                else
                {
                    this.SetHoldPopup(null);

                    // Only alpha hides the unit; MSID keeps the last nonzero ID.
                    this.rawUnit.alpha = 0;
                }
            })
            .AddTo(this);
        }

        protected virtual void Reset()
        {
            rawUnit = GetComponent<UIRawUnit>();
        }
    }

    /// <summary>
    /// Loads a skill texture by IconId, toggles buff and debuff markers by ID range, and colours
    /// the background by IconType.
    /// </summary>
    public class SkillIcon : MonoBehaviour
    {
        public ReactiveProperty<int> IconId = new ReactiveProperty<int>();

        public ReactiveProperty<SkillType> IconType = new ReactiveProperty<SkillType>();

        public enum SkillType
        {
            Deathblow = 0,
            ForwardSkill = 1,
            BackwardSkill = 2,
            LeaderSkill = 3,
            PassiveSkill = 4,
        }

        [SerializeField]
        private UITexture texture;

        [SerializeField]
        private UISprite background;

        [SerializeField]
        private UISprite buffSprite;

        [SerializeField]
        private UISprite debuffSprite;

        /// <summary>
        /// Holds only the two IconId subscriptions; the IconType subscription is tied to the
        /// GameObject with AddTo(this) instead.
        /// </summary>
        private CompositeDisposable compositeDisposable;

        private void Awake()
        {
            this.IconId.AddTo(this);
            this.IconType.AddTo(this);

            this.compositeDisposable = new CompositeDisposable();

            if (this.texture != null)
            {
                // ID 0 maps to an empty stream, so Switch drops any pending load. Nothing assigns
                // null, so the previous texture stays visible.
                this.IconId
                .Select(id =>
                     id == 0
                        ? Observable.Empty<Texture>()
                        : Assets.LoadFromAssetBundleAsync<Texture>(Path.ToSkillIconTexture(id), this)
                )
                .Switch()
                .Subscribe(itemTexture => this.texture.mainTexture = itemTexture)
                .AddTo(this.compositeDisposable);

                this.IconId
                .Subscribe(id =>
                {
                    // The ranges are half-open: 3999 is a buff, 4000 a debuff and 5000 neither.
                    // Both sprites must be assigned whenever texture is, since they are not
                    // null-checked.
                    var isBuff = id >= 3000 && id < 4000;
                    this.buffSprite.gameObject.SetActive(isBuff);

                    var isDebuff = id >= 4000 && id < 5000;
                    this.debuffSprite.gameObject.SetActive(isDebuff);
                })
                .AddTo(this.compositeDisposable);
            }
            
            if (this.background != null)
            {
                // SkillType's default is Deathblow, so the background becomes SkillYellow in Awake
                // before any type is set.
                this.IconType
                .Subscribe(type =>
                {
                    // A value outside the five cases leaves spriteName unchanged.
                    switch (type)
                    {
                        case SkillType.Deathblow:      this.background.spriteName = "SkillYellow"; break;
                        case SkillType.ForwardSkill:   this.background.spriteName = "SkillRed"; break;
                        case SkillType.BackwardSkill:  this.background.spriteName = "SkillBlue"; break;
                        case SkillType.LeaderSkill:    this.background.spriteName = "SkillGreen"; break;
                        case SkillType.PassiveSkill:   this.background.spriteName = "SkillPurple"; break;
                    }
                })
                .AddTo(this);
            }
        }

        protected virtual void OnDestroy()
        {
            if (this.compositeDisposable != null)
            {
                this.compositeDisposable.Dispose();
            }
        }

        /// <summary>
        /// The three named direct children must exist, because the result of FindChild is used
        /// without a check.
        /// </summary>
        private void Reset()
        {
            texture    = GetComponent<UITexture>();
            background = transform.FindChild("LImgSkillBackground").GetComponent<UISprite>();
            buffSprite = transform.FindChild("LImgSkillBuff").GetComponent<UISprite>();
            debuffSprite = transform.FindChild("LImgSkillDeBuff").GetComponent<UISprite>();
        }
    }

    /// <summary>
    /// Chooses one of two modes once in Awake, based on whether the UITexture already has a
    /// mainTexture at that moment.
    /// </summary>
    public abstract class TextureIcon<PK> : MonoBehaviour
    {
        [SerializeField]
        protected UITexture texture;

        /// <summary>
        /// The single subscription for whichever mode was chosen.
        /// </summary>
        private IDisposable disposable;

        /// <summary>
        /// Read once in Awake, so it must already return a live property then; the shown subclasses
        /// create theirs in field initializers.
        /// </summary>
        protected abstract IReadOnlyReactiveProperty<PK> ID
        {
            get;
        }

        protected virtual void Awake()
        {
            if (this.texture != null)
            {
                // The design-time texture acts as a placeholder, shown for every new ID while the
                // real load waits for the next render.
                if (this.texture.mainTexture != null)
                {
                    var textureDummy = this.texture.mainTexture;

                    this.disposable = this.ID
                        .Select(id =>
                            Observable.Create<Texture>(observer =>
                            {
                                // The path is computed when the ID arrives, before the render
                                // wait.
                                var path = this.GetPath(id);

                                // Sent synchronously on subscription, so the old ID's texture is
                                // replaced at once even when the new path is empty.
                                observer.OnNext(textureDummy);

                                // If the ID changes before the render, Switch disposes this inner
                                // stream, which removes its onRender handler and never starts the
                                // load.
                                return Observable.FromEvent<UIDrawCall.OnRenderCallback>(h => m => h(), h => this.texture.onRender += h, h => this.texture.onRender -= h)
                                    .Take(1)
                                    .SelectMany(_ =>
                                        string.IsNullOrEmpty(path) == false
                                            ? Assets.LoadFromAssetBundleAsync<Texture>(path, this)
                                            : Observable.Empty<Texture>()
                                    )
                                    .Subscribe(observer);
                            })
                        )
                        .Switch()
                        .Finally(() =>
                        {
                            // Releases the captured placeholder once the pipeline ends or is
                            // disposed.
                            textureDummy = null;
                        })
                        .Subscribe(t =>
                        {
                            this.OnSetTexture(t);

                            // Called only in placeholder mode, for every texture delivered,
                            // including the placeholder.
                            this.texture.MarkAsChanged();
                        });
                }
                else
                {
                    // Without a placeholder, the icon is cleared to null for each ID and the load
                    // starts at once, without waiting for a render.
                    this.disposable = this.ID
                        .Select(id =>
                            Observable.Create<Texture>((IObserver<Texture> observer) =>
                            {
                                if (id != null)
                                {
                                    observer.OnNext(null);

                                    // For int IDs, 0 means no icon: the texture stays cleared and
                                    // GetPath is not called. The cast goes through object because
                                    // PK is generic.
                                    if (id is int && (int)(object)id == 0)
                                    {
                                        return Disposable.Empty;
                                    }

                                    var path = this.GetPath(id);

                                    if (string.IsNullOrEmpty(path))
                                    {
                                        return Disposable.Empty;
                                    }

                                    return Assets
                                        .LoadFromAssetBundleAsync<Texture>(path, this)
                                        .Subscribe(observer);
                                }
                                else
                                {
                                    // A null ID, possible for reference types such as int[],
                                    // clears the texture and completes only this inner stream.
                                    observer.OnNext(null);
                                    observer.OnCompleted();

                                    return Disposable.Empty;
                                }
                            })
                        )
                        .Switch()
                        .Subscribe(t =>
                        {
                            this.OnSetTexture(t);
                        });
                }
            }
        }

        protected virtual void OnSetTexture(Texture t)
        {
            this.texture.mainTexture = t;
        }

        /// <summary>
        /// Subclasses override this to dispose their ID property after calling the base.
        /// </summary>
        protected virtual void OnDestroy()
        {
            if (this.disposable != null)
            {
                this.disposable.Dispose();
            }
        }

        protected virtual void Reset()
        {
            texture = GetComponent<UITexture>();
        }

        /// <summary>
        /// Returning null or an empty string means nothing is loaded in either mode.
        /// </summary>
        protected abstract string GetPath(PK id);
    }

    /// <summary>
    /// Adds a frame, shown once IsBluePrint is true, one depth above the icon texture.
    /// </summary>
    public class UnitBlueprintIcon : UnitIcon
    {
        public BoolReactiveProperty IsBluePrint = new BoolReactiveProperty();

        [SerializeField]
        private UISprite BlueprintFrame;

        protected override void Awake()
        {
            base.Awake();

            // Hidden at start. Only true values are handled, so setting IsBluePrint back to false
            // leaves the frame shown.
            BlueprintFrame.gameObject.SetActive(false);

            IsBluePrint.Where(flag => flag == true).Subscribe(flag => 
            {
                BlueprintFrame.gameObject.SetActive(true);
                // Depth is read when the flag fires, so later depth changes to the texture are not
                // followed.
                BlueprintFrame.depth = this.texture.depth + 1;
            }).AddTo(this);
        }
    }
    /// <summary>
    /// Same shape as ItemIcon, using the unit path builder.
    /// </summary>
    public class UnitIcon : TextureIcon<int>
    {
        public ReactiveProperty<int> UnitID = new ReactiveProperty<int>();

        protected override IReadOnlyReactiveProperty<int> ID
        {
            get { return this.UnitID; }
        }

        protected override string GetPath(int id)
        {
            return Path.ToUnitIconTexture(id);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.UnitID.Dispose();
        }
    }

    /// <summary>
    /// Same flow as ShipTexture, except the popup target comes from UserMSList.
    /// </summary>
    [RequireComponent(typeof(UIRawUnit))]
    public class UnitTexture : HoldCharacterIconPrefab
    {
        public readonly ReactiveProperty<int> UnitID = new ReactiveProperty<int>();
        [SerializeField]
        private UIRawUnit rawUnit;

        public UIRawUnit RawUnit {
            get { return this.rawUnit; }
        }

        protected virtual void Awake()
        {
            this.UnitID.AddTo(this);

            this.UnitID
                .Subscribe(id =>
                {
                    if (id != 0)
                    {
                        this.SetHoldPopup(LocalUser.Instance.UserMSList.FirstOrDefault(ms => ms.ID == id));

                        this.rawUnit.MSID.Value = id;
                        this.rawUnit.alpha = 1;
                    }
                    else
                    {
                        this.SetHoldPopup(null);

                        // ID 0 only zeroes alpha; MSID keeps the last nonzero ID.
                        this.rawUnit.alpha = 0;
                    }
                })
                .AddTo(this);
        }

        protected virtual void Reset()
        {
            rawUnit = GetComponent<UIRawUnit>();
        }
    }
}
