namespace SelleLin;

public class clsComConnect
{
	public string	   Name { get; set; } = "";
	public string	   ShortName { get; set; } = "";
	public string	   ConnectString { get; set; } = "";
	public int		   BPS { get; set; } = 19200;
	public ComUtil.eComTypes comType { get; set; }
	public bool		   RxDirect { get; set; }
	public clsCom.clsIPdata	   IPdata { get; set; }
	public System.Windows.Forms.ComboBox Cmb { get; set; }
	public clsComConnect()
	{
	}
	public clsComConnect(System.Windows.Forms.ComboBox cmb, bool rxdirect = false)
	{
		if (cmb == null)
		{
			return;
		}

		if (cmb.SelectedIndex >= 0 && cmb.SelectedItem != null)
		{
			// The list items must be clsComConnect objects, or this cast throws. RxDirect is set
			// after Copy because Copy never carries it over, and Cmb after Copy because Copy takes
			// the item's own, which the port scan leaves null.
			this.Copy((clsComConnect)cmb.SelectedItem);
		}

		Cmb = cmb;
		this.RxDirect = rxdirect;
	}
	public clsComConnect(clsComConnect comcon)
	{
		this.Copy(comcon);
	}
	public void Copy(clsComConnect c)
	{
		// A null source resets only ConnectString and comType to RS232; every other property keeps
		// its current value.
		if (c != null)
		{
			this.BPS		     = c.BPS;
			this.ConnectString   = c.ConnectString;
			this.Name			 = c.Name;
			this.ShortName		 = c.ShortName;
			this.comType		 = c.comType;
			this.Cmb			 = c.Cmb;
			this.IPdata			 = c.IPdata;
		}
		else
		{
			this.ConnectString	= "";
			this.comType		= ComUtil.eComTypes.RS232;
		}
	}
	/// <summary>
	/// The drop-down list shows this text, so each item appears by its Name.
	/// </summary>
	public override string ToString()
	{
		return this.Name;
	}
}
