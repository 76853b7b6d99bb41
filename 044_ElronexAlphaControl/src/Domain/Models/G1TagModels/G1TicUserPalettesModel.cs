/*
 * Models five user palette slots, one default and four more, and feeds a picker for each slot with
 * the palettes already chosen in the other four. Each setter stores its value, announces itself,
 * and announces the filter lists of the other four slots so that they recompute; only then does it
 * recompute Exists. The section exists exactly when the default slot holds a value, and ToProto
 * then copies every non-null slot into a new message. A shared pending flag makes a setter ignore
 * any new palette value that arrives while another setter is still raising its notifications. This
 * keeps a binding that reacts to a refreshed filter from writing back into the model mid-update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static ELRONEX.Scba.G1.SystemConfiguration;

namespace Elronex.AlphaControl.Domain.Models.G1TagModels
{
    public class G1TicUserPalettesModel : ValidationChildModelBase
    {
        #region Private Fields

        /// <summary>
        /// True only between the notifications of one palette setter; while it is set, assignments
        /// to any palette property are dropped without notice.
        /// </summary>
        private bool _changePending = false;
        private TicPalettes? _ticUserPaletteDefault;
        private TicPalettes? _ticUserPalette2;
        private TicPalettes? _ticUserPalette3;
        private TicPalettes? _ticUserPalette4;
        private TicPalettes? _ticUserPalette5;

        #endregion

        #region Properties

        /// <summary>
        /// Each filter property lists the names of palettes taken by the other four slots, not by
        /// its own slot, so a slot never filters out its own current choice.
        /// </summary>
        public IEnumerable<object> DefaultPaletteFilter
        {
            get
            {
                return FilterForPalette(1);
            }
        }

        public IEnumerable<object> Palette2Filter
        {
            get
            {
                return FilterForPalette(2);
            }
        }

        public IEnumerable<object> Palette3Filter
        {
            get
            {
                return FilterForPalette(3);
            }
        }

        public IEnumerable<object> Palette4Filter
        {
            get
            {
                return FilterForPalette(4);
            }
        }

        public IEnumerable<object> Palette5Filter
        {
            get
            {
                return FilterForPalette(5);
            }
        }

        public TicPalettes? TicUserPaletteDefault
        {
            get { return _ticUserPaletteDefault; }
            set
            {
                if (_ticUserPaletteDefault != value)
                {
                    // A value is only dropped when it differs from the current one; assigning the
                    // same value is already a no-op through the check above.
                    if (_changePending)
                        return;
                    _changePending = true;
                    _ticUserPaletteDefault = value;
                    // The slot's own filter is not raised, because changing this slot cannot
                    // change the palettes that the other slots hold.
                    NotifyOfPropertyChange("TicUserPaletteDefault");
                    NotifyOfPropertyChange("Palette2Filter");
                    NotifyOfPropertyChange("Palette3Filter");
                    NotifyOfPropertyChange("Palette4Filter");
                    NotifyOfPropertyChange("Palette5Filter");
                    _changePending = false;
                    // Runs after the flag is cleared, so the slot notifications raised by
                    // OnExistsChanged happen outside the guarded window.
                    RefreshExists();
                }
            }
        }

        public TicPalettes? TicUserPalette2
        {
            get { return _ticUserPalette2; }
            set
            {
                if (_ticUserPalette2 != value)
                {
                    if (_changePending)
                        return;
                    _changePending = true;
                    _ticUserPalette2 = value;
                    NotifyOfPropertyChange("TicUserPalette2");
                    NotifyOfPropertyChange("DefaultPaletteFilter");
                    NotifyOfPropertyChange("Palette3Filter");
                    NotifyOfPropertyChange("Palette4Filter");
                    NotifyOfPropertyChange("Palette5Filter");
                    _changePending = false;
                    RefreshExists();
                }
            }
        }

        public TicPalettes? TicUserPalette3
        {
            get { return _ticUserPalette3; }
            set
            {
                if (_ticUserPalette3 != value)
                {
                    if (_changePending)
                        return;
                    _changePending = true;
                    _ticUserPalette3 = value;
                    NotifyOfPropertyChange("TicUserPalette3");
                    NotifyOfPropertyChange("DefaultPaletteFilter");
                    NotifyOfPropertyChange("Palette2Filter");
                    NotifyOfPropertyChange("Palette4Filter");
                    NotifyOfPropertyChange("Palette5Filter");
                    _changePending = false;
                    RefreshExists();
                }
            }
        }

        public TicPalettes? TicUserPalette4
        {
            get { return _ticUserPalette4; }
            set
            {
                if (_ticUserPalette4 != value)
                {
                    if (_changePending)
                        return;
                    _changePending = true;
                    _ticUserPalette4 = value;
                    NotifyOfPropertyChange("TicUserPalette4");
                    NotifyOfPropertyChange("DefaultPaletteFilter");
                    NotifyOfPropertyChange("Palette2Filter");
                    NotifyOfPropertyChange("Palette3Filter");
                    NotifyOfPropertyChange("Palette5Filter");
                    _changePending = false;
                    RefreshExists();
                }
            }
        }

        public TicPalettes? TicUserPalette5
        {
            get { return _ticUserPalette5; }
            set
            {
                if (_ticUserPalette5 != value)
                {
                    if (_changePending)
                        return;
                    _changePending = true;
                    _ticUserPalette5 = value;
                    NotifyOfPropertyChange("TicUserPalette5");
                    NotifyOfPropertyChange("DefaultPaletteFilter");
                    NotifyOfPropertyChange("Palette2Filter");
                    NotifyOfPropertyChange("Palette3Filter");
                    NotifyOfPropertyChange("Palette4Filter");
                    _changePending = false;
                    RefreshExists();
                }
            }
        }

        #endregion

        #region Constructors

        public G1TicUserPalettesModel()
        {
        }

        public G1TicUserPalettesModel(TicUserPalettes palettes)
        {
            // A slot that is missing from the message becomes null, so the model ends with exactly
            // the slots that the message carries.
            if (palettes.HasTicUserPaletteDefault)
            {
                TicUserPaletteDefault = palettes.ticUserPaletteDefault;
            }
            else
            {
                TicUserPaletteDefault = null;
            }
            if (palettes.HasTicUserPalette2)
            {
                TicUserPalette2 = palettes.ticUserPalette2;
            }
            else
            {
                TicUserPalette2 = null;
            }
            if (palettes.HasTicUserPalette3)
            {
                TicUserPalette3 = palettes.ticUserPalette3;
            }
            else
            {
                TicUserPalette3 = null;
            }
            if (palettes.HasTicUserPalette4)
            {
                TicUserPalette4 = palettes.ticUserPalette4;
            }
            else
            {
                TicUserPalette4 = null;
            }
            if (palettes.HasTicUserPalette5)
            {
                TicUserPalette5 = palettes.ticUserPalette5;
            }
            else
            {
                TicUserPalette5 = null;
            }
            // Recomputes Exists even when every slot stays null and no setter reaches its own
            // RefreshExists call.
            RefreshExists();
        }

        #endregion

        #region Private Methods

        private void RefreshExists()
        {
            // Only the default slot counts: values in slots 2 to 5 with an empty default leave the
            // section absent, and ToProto then returns null.
            Exists = TicUserPaletteDefault.HasValue;
        }

        #endregion

        #region Protected Methods

        protected override void OnExistsChanged()
        {
            // Refreshes all five slot bindings when the section is switched on or off.
            NotifyOfPropertyChange(() => TicUserPaletteDefault);
            NotifyOfPropertyChange(() => TicUserPalette2);
            NotifyOfPropertyChange(() => TicUserPalette3);
            NotifyOfPropertyChange(() => TicUserPalette4);
            NotifyOfPropertyChange(() => TicUserPalette5);
        }

        /// <summary>
        /// Null slots add nothing; Union also removes repeats, so two slots that hold the same
        /// palette contribute a single entry.
        /// </summary>
        private IEnumerable<TicPalettes> AddFilter(IEnumerable<TicPalettes> toFilter, TicPalettes? ticUserPalette)
        {
            if (ticUserPalette == null)
                return toFilter;
            return toFilter.Union(new[] { ticUserPalette.Value });
        }

        private IEnumerable<object> FilterForPalette(int whichFilter)
        {
            // Starts from an empty list, so a filter for which all four other slots are null is an
            // empty array.
            IEnumerable<TicPalettes> filtered = new List<TicPalettes>();
            // The numbers 1 to 5 match the filter properties, with 1 being the default slot. For
            // example, with default X, slot 3 X, slot 5 Y and the rest null, filter 2 yields the
            // names of X and Y in that order.
            if (whichFilter != 1)
                filtered = AddFilter(filtered, TicUserPaletteDefault);
            if (whichFilter != 2)
                filtered = AddFilter(filtered, TicUserPalette2);
            if (whichFilter != 3)
                filtered = AddFilter(filtered, TicUserPalette3);
            if (whichFilter != 4)
                filtered = AddFilter(filtered, TicUserPalette4);
            if (whichFilter != 5)
                filtered = AddFilter(filtered, TicUserPalette5);
            // The result is the enum member names as strings, not the enum values. ToArray takes a
            // snapshot of the slots as they are now, so a later change to a slot does not alter an
            // array that was already handed out.
            return filtered.Select(t => Enum.GetName(t.GetType(), t)).ToArray();
        }

        #endregion

        #region Public Methods

        public TicUserPalettes ToProto()
        {
            // Returns null rather than an empty message whenever the default slot is unset.
            if (!Exists)
                return null;
            // Only non-null slots are assigned, so any slot that is null in the model is left
            // unset on the message.
            var ticUserpal = new TicUserPalettes();
            if (TicUserPaletteDefault != null)
            {
                ticUserpal.ticUserPaletteDefault = TicUserPaletteDefault.Value;
            }
            if (TicUserPalette2 != null)
            {
                ticUserpal.ticUserPalette2 = TicUserPalette2.Value;
            }
            if (TicUserPalette3 != null)
            {
                ticUserpal.ticUserPalette3 = TicUserPalette3.Value;
            }
            if (TicUserPalette4 != null)
            {
                ticUserpal.ticUserPalette4 = TicUserPalette4.Value;
            }
            if (TicUserPalette5 != null)
            {
                ticUserpal.ticUserPalette5 = TicUserPalette5.Value;
            }
            return ticUserpal;
        }

        #endregion
    }
}
