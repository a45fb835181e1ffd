/*
 * Supplies fixed-window moving averages for int, float and Vector3, and a queue whose every
 * operation is guarded by one lock. Also supplies cTime, which copies DateTime.Now into a static
 * field each frame; its static date helpers all work from that cached value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the last numReadings samples in a circular buffer, with total holding their sum;
/// subclasses supply Add and average.
/// </summary>
public abstract class AverageCalculator<TData>
{
	protected int numReadings;
	protected TData[] readings;
	protected int readIndex;
	protected TData total;

	public abstract TData average
	{
		get;
	}

	public abstract void Add(TData data);

	/// <summary>
	/// Slots start at default values (0 or Vector3.zero), so before the window fills, the average
	/// still divides by the full count: a window of 4 holding one 8 averages 2.
	/// </summary>
	public AverageCalculator(int numReadings) {
		this.numReadings = numReadings;
		readings = new TData[numReadings];
		readIndex = 0;
	}

	public int samplesCount{ get{ return numReadings; } }

}

public class AverageInt : AverageCalculator<int>
{
	
	public AverageInt(int numReadings) : base(numReadings) {
	}
	
	public override int average
	{
		get
		{
			// Integer division truncates, so a total of 10 over 4 readings gives 2.
			return this.total/this.numReadings;	
		}
	}
	
	public override void Add(int data)
	{
		// Swaps the oldest sample out of the running sum instead of re-summing: with a window of 3
		// holding 1, 2, 3 at index 0, adding 7 makes total 6 − 1 + 7 = 12.
		total -= readings[readIndex];
		readings[readIndex] = data;
		total += readings[readIndex];
		readIndex++;
		
		if (readIndex >= numReadings) {
			readIndex = 0;
		}
	}
}
public class AverageFloat : AverageCalculator<float>
{
	
	public AverageFloat(int numReadings) : base(numReadings) {
	}
	
	public override float average
	{
		get
		{
			return this.total/this.numReadings;	
		}
	}
	
	public override void Add(float data)
	{
		total -= readings[readIndex];
		readings[readIndex] = data;
		total += readings[readIndex];
		readIndex++;
		
		if (readIndex >= numReadings) {
			readIndex = 0;
		}
	}
}
public class AverageVector3 : AverageCalculator<Vector3>
{
	
	public AverageVector3(int numReadings) : base(numReadings) {
	}
	
	public override Vector3 average
	{
		get
		{
			return this.total/this.numReadings;	
		}
	}
	
	public override void Add(Vector3 data)
	{
		total -= readings[readIndex];
		readings[readIndex] = data;
		total += readings[readIndex];
		readIndex++;
		
		if (readIndex >= numReadings) {
			readIndex = 0;
		}
	}
}


/// <summary>
/// Every member locks syncLock, so calls from several threads run one at a time, and ToArray
/// returns a copy in dequeue order.
/// </summary>
public class ConcurrentQueue<T>
{
	private readonly Queue<T> queue = new Queue<T>();
	
	private readonly object syncLock = new object();
	
	
	public void Enqueue(T item)
	{
		// For value types this comparison is always false, so only null references are rejected.
		if (item == null)
		{
			throw new ArgumentNullException("item");
		}
		
		lock (this.syncLock)
		{
			this.queue.Enqueue(item);
		}
	}
	
	/// <summary>
	/// Returns false with default(T) when empty, rather than throwing.
	/// </summary>
	public bool TryDequeue(out T result)
	{
		lock (this.syncLock)
		{
			if (this.queue.Count > 0)
			{
				result = this.queue.Dequeue();
				return true;
			}
			
			result = default(T);
			return false;
		}
	}
	
	public bool TryPeek(out T result)
	{
		lock (this.syncLock)
		{
			if (this.queue.Count > 0)
			{
				result = this.queue.Peek();
				return true;
			}
			
			result = default(T);
			return false;
		}
	}
	
	public int Count
	{
		get
		{
			lock (this.syncLock)
			{
				return this.queue.Count;
			}
		}
	}
	
	public void Clear()
	{
		lock (this.syncLock)
		{
			this.queue.Clear();
		}
	}
	
	public T[] ToArray()
	{
		lock (this.syncLock)
		{
			return this.queue.ToArray();
		}
	}
}

/// <summary>
/// Now changes only in Update of an active cTime, so all static helpers see one time per frame, and
/// the load-time value until the first Update.
/// </summary>
public class cTime : MonoBehaviour {
	public static DateTime Now = DateTime.Now;
	void Start () {
		
	}
	public static DateTime AddNow (double ms) {
		if(ms==0) return Now;
		return Now.AddMilliseconds(ms);
	}
	
	void Update () {
		Now = System.DateTime.Now;
	}
	public static string Date2String(DateTime dt){
		return dt.ToString("yyyy-MM-dd HH:mm:ss");
	}
	public static string NowString{
		get {
			return Date2String(Now);
		}
	}
	/// <summary>
	/// Sunday (0) is mapped to 7 so weeks run Monday to Sunday; on a Wednesday (3) this is Now
	/// minus 2 days, with the time of day kept.
	/// </summary>
	public static System.DateTime Monday {
		get {
			int week = (int)Now.DayOfWeek;
			if (week == 0) week = 7;
			return Now.AddDays(1 - week);
		}
	}
	public static string Week {
		get {
			return Monday.ToString("yyyy-MM-dd");
		}
	}
	public static string TabWeek {
		get {
			return Monday.ToString("yyyyMMdd");
		}
	}
	public static string TabMonth {
		get {
			// Uses Monday's month, so in the first days of a month whose week began in the
			// previous month, it gives the previous month.
			return Monday.ToString("yyyyMM");
		}
	}
	public static string FileDateTime {
		get {
			return Now.ToString("yyyyMMddHHmm");
		}
	}
	
	public static int Between(DateTime dt1,DateTime dt2,TimeTypes tt = TimeTypes.Milliseconds){
		return GetDifferencesBetweenTwoDate(dt1,dt2,tt);
	}
	
	/// <summary>
	/// The result is positive when newDate is later, and each total is truncated toward zero by the
	/// int cast.
	/// </summary>
	public static int GetDifferencesBetweenTwoDate (DateTime newDate, DateTime oldDate, TimeTypes type = TimeTypes.Milliseconds) {
		TimeSpan ts = newDate - oldDate;
		switch (type) {
		case TimeTypes.Ticks:
			// At 10,000,000 ticks per second, only spans under about 214 seconds fit in an int.
			return (int)ts.Ticks;
		case TimeTypes.Milliseconds:
			return (int)ts.TotalMilliseconds;
		case TimeTypes.Seconds:
			return (int)ts.TotalSeconds;
		case TimeTypes.Minutes:
			return (int)ts.TotalMinutes;
		case TimeTypes.Hours:
			return (int)ts.TotalHours;
		case TimeTypes.Days:
			return (int)ts.TotalDays;
		};
		return 0;
	}
	
	/// <summary>
	/// Shows units from the largest non-zero one down to seconds: 3725 s gives "01:02:05", 65 s
	/// gives "01:05" and 5 s gives "05". Days are not shown.
	/// </summary>
	public static string TimeLeft2String (TimeSpan t, bool showMili = false){
		string format = string.Empty;
		if(t.Hours>0){
			format = "{0:D2}:{1:D2}:{2:D2}"; // 01:01:01
		} else if(t.Minutes>0){
			format = "{1:D2}:{2:D2}"; // 01:01
		} else {
			format = "{2:D2}"; // 01
		}
		// Appends hundredths of a second, so 1.234 s with showMili gives "01:23".
		if(showMili) format+=":{3:D2}";
 		string result = String.Format(format, t.Hours,t.Minutes,t.Seconds,t.Milliseconds/10);
		return result;
	}
	
	public static string TimeLeft2String (int left){
		return TimeLeft2String(System.TimeSpan.FromSeconds((Double) left),false);
	}
	
	public static string TimeLeft2String (float left,bool showMili = false){
		return TimeLeft2String(System.TimeSpan.FromMilliseconds((Double) (left*1000)),showMili);
	}
	
	public static string TimeLeft2String (DateTime date){
		return TimeLeft2String(date - Now,false);
	}
	
	public static int TimeLeft (DateTime fd, TimeTypes type = TimeTypes.Milliseconds) {
		return GetDifferencesBetweenTwoDate(fd,Now,type);
	}
}
