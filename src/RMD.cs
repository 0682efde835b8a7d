using LitJson;

/// <summary>
/// One server answer: result code (0 = success, -1 until read), message and data (AdsWL.getRMD).
/// </summary>
public class RMD
{
    private int rc = -1;
    private string msg;
    private JsonData data;

    public void setRc(int rc)
    {
        this.rc = rc;
    }

    public void setMsg(string msg)
    {
        this.msg = msg;
    }

    public void setData(JsonData data)
    {
        this.data = data;
    }

    public int getRc()
    {
        return rc;
    }

    public JsonData getData()
    {
        return data;
    }
}
