// Stand-in for the banner host, a server that can't be had here: serves the files of one folder
// over HTTP on 127.0.0.1, 404 for a missing file.
using System.IO;
using System.Net;
using System.Threading.Tasks;

public class BannerServer
{
	public BannerServer(string folder, int port)
	{
		var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(() =>
		{
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				string file = Path.Combine(folder, context.Request.Url.AbsolutePath.TrimStart('/'));
				if (File.Exists(file)) context.Response.OutputStream.Write(File.ReadAllBytes(file));
				else context.Response.StatusCode = 404;
				context.Response.Close();
			}
		});
	}
}
