using System;

/// <summary>
/// 코드 구현부를 명확히 나뉘어 어떤 부분에서 시간 측정을 하는 지 명확히 보여준다.
/// 코드 작성 시 설정 / 타이밍 / 완료 등등을 단순히 주석으로 남기지 않고
/// 구현부를 객체로 작성할 수 있다.
/// </summary>
public class fcSimpleTimer : IDisposable {
	private double _elapse;
    private bool _run;
    private DateTime _start;
	private string _str = string.Empty;

    public fcSimpleTimer()
    {
        this.Reset();
    }

    public fcSimpleTimer(string str)
    {
        this._str = str;
        this.Reset();
    }

    /// <summary>
    /// This also restarts a stopped timer.
    /// </summary>
    public void Reset()
    {
        this._start = DateTime.Now;
        this._run = true;
    }

    public void Stop()
    {
        this.Get_Elapse();
        this._run = false;
    }

    /// <summary>
    /// While running, this recomputes the seconds since the last Reset; after Stop, it returns the
    /// value cached at Stop.
    /// </summary>
    public double Get_Elapse()
    {
        if (this._run)
        {
            this._elapse = (DateTime.Now - this._start).TotalSeconds;
        }
        return this._elapse;
    }
    public void Dispose()
    {
    }

}
