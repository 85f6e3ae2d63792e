using System.Drawing;
using System.Windows.Controls;

namespace System.Windows.Forms
{
  /// <summary>
  /// Represents a Windows control that allows the user to select a date using a visual calendar display.
  /// </summary>
  public partial class MonthCalendar : Control
  {
    /// <summary>
    /// selectionEnd also starts at DateTime.MinValue, its default value.
    /// </summary>
    DateTime selectionStart = DateTime.MinValue;
    DateTime selectionEnd;

    /// <summary>
    /// Gets the calendar that is being hosted.
    /// </summary>
    protected CustomControls.Calendar control { get; }

    /// <summary>
    /// Gets or sets the minimum allowable date.
    /// </summary>
    public DateTime MinDate
    {
      // With no start limit this reads DateTime.MinValue, and MaxDate reads DateTime.MaxValue.
      get { return control.DisplayDateStart ?? DateTime.MinValue; }
      set { control.DisplayDateStart = value; }
    }

    /// <summary>
    /// Gets or sets the maximum allowable date.
    /// </summary>
    public DateTime MaxDate
    {
      get { return control.DisplayDateEnd ?? DateTime.MaxValue; }
      set { control.DisplayDateEnd = value; }
    }

    /// <summary>
    /// Gets or sets the first date in the current selection range.
    /// </summary>
    public DateTime SelectionStart
    {
      get { return selectionStart; }
      set
      {
        selectionStart = value;
        UpdateSelectionRange();
      }
    }

    /// <summary>
    /// Gets or sets the end date in the current selection range.
    /// </summary>
    public DateTime SelectionEnd
    {
      get { return selectionEnd; }
      set
      {
        selectionEnd = value;
        UpdateSelectionRange();
      }
    }

    /// <summary>
    /// Gets or sets the dates that are currently selected in the month calendar.
    /// </summary>
    public SelectionRange SelectionRange
    {
      get { return GetSelectedRange(); }
      set
      {
        SelectionStart = value.Start;
        SelectionEnd = value.End;
      }
    }

    /// <summary>
    /// Gets or sets the maximum number of days that can be selected in a month calendar control.
    /// </summary>
    public int MaxSelectionCount { get; set; }

    /// <summary>
    /// Gets or sets the number of columns and rows of months displayed.
    /// </summary>
    public System.Drawing.Size CalendarDimensions { get; set; }

    /// <summary>
    /// Gets or sets which day of the week is considered the first day of the week.
    /// </summary>
    public Day FirstDayOfWeek
    {
      get
      {
        // Reads Default while no local value is set. Setting Default clears the local value so the
        // calendar uses its own first day.
        if (control.ReadLocalValue(System.Windows.Controls.Calendar.FirstDayOfWeekProperty) != DependencyProperty.UnsetValue)
          return Helper.GetDay(control.FirstDayOfWeek);
        return Day.Default;
      }
      set
      {
        if (value == Day.Default)
          control.ClearValue(System.Windows.Controls.Calendar.FirstDayOfWeekProperty);
        else
          control.FirstDayOfWeek = Helper.GetDayOfWeek(value);
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether today's date is highlighted at the bottom of the control.
    /// </summary>
    public bool ShowToday
    {
      get { return control.IsTodayHighlighted; }
      set { control.IsTodayHighlighted = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether today's date is highlighted with a circle in the calendar control.
    /// </summary>
    public bool ShowTodayCircle { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the number of weeks in the year is displayed to the left of each row of days in the month calendar control.
    /// </summary>
    public bool ShowWeekNumbers { get; set; }

    /// <summary>
    /// Gets or sets the value that will be returned by the Today property.
    /// </summary>
    public DateTime TodayDate { get; set; }

    /// <summary>
    /// Gets or sets the array of annually bolded dates.
    /// </summary>
    public DateTime[] AnnuallyBoldedDates
    {
      get { return control.AnnualDates; }
      set { control.AnnualDates = value; }
    }

    /// <summary>
    /// Gets or sets the array of monthly bolded dates.
    /// </summary>
    public DateTime[] MonthlyBoldedDates
    {
      get { return control.MonthDates; }
      set { control.MonthDates = value; }
    }

    /// <summary>
    /// Gets or sets the array of bolded dates.
    /// </summary>
    public DateTime[] BoldedDates
    {
      get { return control.Dates; }
      set { control.Dates = value; }
    }

    /// <summary>
    /// Occurs when the date displayed in a month calendar has changed.
    /// </summary>
    public event DateRangeEventHandler DateChanged;

    /// <summary>
    /// Occurs when a date or a range of dates is selected.
    /// </summary>
    public event DateRangeEventHandler DateSelected;

    /// <summary>
    /// Clears the calendar's selection, then selects start through end only when both lie within
    /// MinDate..MaxDate and start is not after end. Otherwise nothing is left selected. When
    /// setting both ends, a first call can see start after end and select nothing; the second call
    /// then applies the range. Clear's change event empties the fields, so they are put back.
    /// </summary>
    void UpdateSelectionRange()
    {
      DateTime start = SelectionStart;
      DateTime end = SelectionEnd;
      control.SelectedDates.Clear();
      selectionStart = start;
      selectionEnd = end;
      if (start >= MinDate && start <= MaxDate && end >= MinDate && end <= MaxDate && start <= end)
        control.SelectedDates.AddRange(start, end);
    }

    /// <summary>
    /// Returns the earliest and latest selected dates, with the end pushed to 23:59:59 so the range
    /// covers the whole last day. Example: the 3rd, 5th and 4th give the 3rd 00:00 to the 5th
    /// 23:59:59. With nothing selected, start is DateTime.MaxValue and end is DateTime.MinValue
    /// plus 23:59:59.
    /// </summary>
    SelectionRange GetSelectedRange()
    {
      var start = DateTime.MaxValue;
      var end = DateTime.MinValue;
      foreach (var t in control.SelectedDates)
      {
        if (t > end)
          end = t;
        if (t < start)
          start = t;
      }

      return new SelectionRange(start, end.Add(new TimeSpan(23, 59, 59)));
    }

    /// <summary>
    /// Raises the DateSelected event.
    /// </summary>
    /// <param name="e">A DateRangeEventArgs that contains the event data.</param>
    protected virtual void OnDateSelected(DateRangeEventArgs e)
    {
      // Both events are raised for every selection change.
      DateChanged?.Invoke(this, e);
      DateSelected?.Invoke(this, e);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:System.Windows.Forms.MonthCalendar"></see> class.
    /// </summary>
    public MonthCalendar()
    {
      control = new CustomControls.Calendar();
      SetControl(control);
      AutoSize = true;

      // One contiguous range, matching the start and end pair this class exposes.
      control.SelectionMode = System.Windows.Controls.CalendarSelectionMode.SingleRange;
      // Writes the fields directly, skipping the setters, so the selection is not rebuilt from
      // inside its own change event.
      control.SelectedDatesChanged += (s, e) =>
      {
        var range = GetSelectedRange();
        selectionStart = range.Start;
        selectionEnd = range.End;
        OnDateSelected(new DateRangeEventArgs(selectionStart, selectionEnd));
      };
    }
  }
}
