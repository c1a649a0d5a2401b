/*
 * Renders a multi-select picker as an EditText that shows the element's comma-separated
 * SelectedValues. Tapping or focusing the text opens a dialog listing one checkbox per value in
 * the element's Items dictionary. The checkbox adapter writes changes straight into
 * SelectedValues, and the OK button copies them into the text and raises SelectedValuesChanged.
 * The element calls Load, handed over in OnElementChanged, to build the adapter; before that the
 * list has no adapter. AfterTextChanged undoes any typing so that the text always mirrors
 * SelectedValues.
 */
using System;
using IXDETIX.XamarinForms;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Widget;
using IXDETIX.XamarinForms.Renderers;
using Android.App;
using Android.Views;
using Android.Content;
using Android.Util;
using System.Collections.Generic;
using System.Linq;
using Android.Text;
using Android.Runtime;
using ListView = Android.Widget.ListView;
using View = Android.Views.View;
using CheckBox = Android.Widget.CheckBox;

[assembly: ExportRenderer(typeof(IXDETIX.XamarinForms.Renderers.PickerMultiple), typeof(IXDETIX.XamarinForms.Droid.Renderers.PickerMultipleRenderer))]
namespace IXDETIX.XamarinForms.Droid.Renderers
{
  public class PickerMultipleRenderer : ViewRenderer<PickerMultiple, LinearLayout>
  {
    string Title = "Select Multiple";
    ListView listview;
    PickerMultiple pickermultiple;
    EditText AnswerText;
    Dictionary<string, string> DataSource;
    ListAdapter adapter;
    Context context;
    /// <summary>
    /// Set just before this renderer writes the text itself, so AfterTextChanged can tell its own
    /// writes from user edits and does not loop.
    /// </summary>
    bool stopflag = false;

    protected override void OnElementChanged(ElementChangedEventArgs<PickerMultiple> e)
    {
      // Init all naive UI components
      base.OnElementChanged(e);
      {
        if (e.OldElement == null)
        {
          DataSource = new Dictionary<string, string>();
          this.context = base.Context;
          this.pickermultiple = e.NewElement;
          pickermultiple.SetHeight = SetHeight;
          pickermultiple.Load = Load;

          listview = new ListView(context);
          AnswerText = new EditText(context);

          LinearLayout mainLayout = new LinearLayout(context);

          mainLayout.Orientation = Orientation.Vertical;
          AnswerText.Click += AnswerText_Click;
          AnswerText.FocusChange += AnswerText_FocusChange;
          AnswerText.AfterTextChanged += AnswerText_AfterTextChanged;

          AnswerText.Text = pickermultiple.SelectedValues;

          mainLayout.AddView(AnswerText);

          SetNativeControl(mainLayout);
        }
      }
    }

    /// <summary>
    /// A user edit with the flag clear finds the text differs, sets the flag and restores
    /// SelectedValues; that write re-enters here with the flag set, which clears it and writes the
    /// same value again, and the next pass finds the text equal and stops.
    /// </summary>
    private void AnswerText_AfterTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
    {
      if (stopflag)
      {
        stopflag = false;
        AnswerText.Text = pickermultiple.SelectedValues ?? "";
      }
      else if (AnswerText.Text != (pickermultiple.SelectedValues ?? ""))
      {
        stopflag = true;
        AnswerText.Text = pickermultiple.SelectedValues ?? "";
      }
    }

    private void AnswerText_FocusChange(object sender, View.FocusChangeEventArgs e)
    {
      if (e.HasFocus)
      {
        // Focus is routed to Click, so reaching the field without a tap, such as by keyboard, also
        // opens the dialog.
        AnswerText.PerformClick();
      }
    }

    private void AnswerText_Click(object sender, EventArgs e)
    {
      // The same ListView is reused for every dialog, and an Android view can have only one
      // parent, so it is detached from the previous dialog before SetView.
      if (listview.Parent != null)
      {
        listview.RemoveFromParent();
      }

      AlertDialog _dialog = new AlertDialog.Builder(context).Create();
      _dialog.SetTitle(Title);
      _dialog.SetView(listview);
      // Only OK updates the text and raises the event; closing the dialog another way keeps the
      // checkbox changes in SelectedValues, but the text shows them only after a later OK or Load.
      _dialog.SetButton("OK", OkButton_Click);
      _dialog.Show();
    }

    private void OkButton_Click(object sender, DialogClickEventArgs e)
    {
      stopflag = true;
      AnswerText.Text = pickermultiple.SelectedValues;
      if (pickermultiple.SelectedValuesChanged != null)
      {
        pickermultiple.SelectedValuesChanged(AnswerText.Text);
      }
    }

    private void Load()
    {
      // A new adapter is created on every Load and reads the element's Items at that moment.
      adapter = new ListAdapter(ref pickermultiple, context);
      DataSource.Clear();
      listview.Adapter = adapter;
      AnswerText.Text = pickermultiple.SelectedValues;
      // An empty element title keeps the previous title, which starts as "Select Multiple".
      if (pickermultiple.Title != "") Title = pickermultiple.Title;
    }

    private void SetHeight(double height)
    {
      this.SetMinimumHeight(System.Convert.ToInt32(height));
    }
    #region List Adapter
    /// <summary>
    /// Each row is a fresh horizontal layout holding a checkbox and a label; convertView is not
    /// reused.
    /// </summary>
    class ListAdapter : BaseAdapter
    {
      Context _context;
      Dictionary<string, string> _DataSource;

      PickerMultiple _PickerMultiple;

      public ListAdapter(ref PickerMultiple PickerMultiple, Context Context)
      {
        this._context = Context;
        // We fill up this local data source here as the underlying ListView isn't going to change
        this._DataSource = PickerMultiple.Items;
        this._PickerMultiple = PickerMultiple;
      }

      public override bool AreAllItemsEnabled()
      {
        return true;
      }

      public override bool IsEnabled(int position)
      {
        return true;
      }

      public override int Count
      {
        get { return _DataSource.Count; }
      }

      public override Java.Lang.Object GetItem(int position)
      {
        return _DataSource.Values.ElementAt(position);
      }

      public override long GetItemId(int position)
      {
        // Every row reports id 0.
        return 0;
      }



      public override View GetView(int position, View convertView, ViewGroup parent)
      {
        LinearLayout layout = new LinearLayout(_context);
        layout.Orientation = Orientation.Horizontal;
        TextView tv = new TextView(_context);
        CheckBox check = new CheckBox(_context);

        tv.Text = _DataSource.Values.ElementAt(position);
        // A row is checked only when its label matches a whole comma-separated entry: with "A,AB",
        // "AB" is checked and "B" is not.
        check.Checked = (_PickerMultiple.SelectedValues ?? "").Split(',').Contains(tv.Text);
        // The label is kept in the checkbox tag so the change handler knows which value to add or
        // remove without the row position.
        check.Tag = tv.Text;
        // Checked is set before the handler is attached, so restoring the initial state does not
        // edit SelectedValues.
        check.CheckedChange += check_CheckedChange;


        layout.AddView(check);
        layout.AddView(tv);
        return layout;
      }

      private void check_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
      {
        CheckBox check = (CheckBox)sender;
        string checktag = check.Tag.ToString();
        if (check.Checked)
        {
          if (!(_PickerMultiple.SelectedValues ?? "").Split(',').Contains(checktag))
          {
            // Adding appends a comma and the value; starting from null this gives ",B", and the
            // trims below reduce it to "B".
            _PickerMultiple.SelectedValues = _PickerMultiple.SelectedValues + "," + checktag;
          }
        }
        else
        {

          if (_PickerMultiple.SelectedValues.Split(',').Contains(checktag))
          {
            // Only whole values are removed: taking B from "A,AB,B" leaves "A,AB".
            _PickerMultiple.SelectedValues = string.Join(",", _PickerMultiple.SelectedValues.Split(',').Where(v => v != checktag));
          }
        }

        //clear out all the double commas
        _PickerMultiple.SelectedValues = _PickerMultiple.SelectedValues.Replace(",,", ",");
        //clear out leading and trailing commas
        _PickerMultiple.SelectedValues = _PickerMultiple.SelectedValues.TrimEnd(',');
        _PickerMultiple.SelectedValues = _PickerMultiple.SelectedValues.TrimStart(',');

      }

      /// <summary>
      /// The list counts as empty when Items has no entries.
      /// </summary>
      public override bool IsEmpty

      {

        get { return _DataSource.Count == 0; }
      }

      /// <summary>
      /// Drops the reference to the items dictionary before disposing the Java peer; Count and
      /// GetView cannot be used afterwards.
      /// </summary>
      public void Dispose()
      {
        _DataSource = null;
        base.Dispose();
      }
    }
    #endregion
  }
}
