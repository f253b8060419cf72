using System.Text; // StringBuilder

public interface IJSONFieldValue
{
	// Serialize a JSON conforming string
	string Serialize();
}
