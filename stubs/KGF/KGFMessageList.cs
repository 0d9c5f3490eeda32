// Stand-in for KGF's KGFMessageList, the result type of KGFIValidator.Validate in KGFInterfaces.cs.
// Nothing in the game builds or reads one.
public class KGFMessageList { }
