namespace FendeVel
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;


	public partial class FormEditor
	{
		/// <summary>
		/// Acts by the editor mode. The mouse position is taken in content coordinates, less the
		/// scroll offset that the paint handler adds.
		/// </summary>
		private void panelNetEditor_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			mousePoint = new Point(e.X - panelNetEditor.AutoScrollPosition.X, e.Y - panelNetEditor.AutoScrollPosition.Y);

			// klikniety neuron, -1 gdy wolne pole
			int nKey = -1;
			IDictionaryEnumerator IDEnum = neurons.GetEnumerator();
			while(IDEnum.MoveNext())
			{
				if(((Neuron)IDEnum.Value).CheckIfOver(mousePoint))
					nKey = (int) IDEnum.Key;
			}

			if(menuItemEditorNN.Checked == true)
			{
				if(nKey == -1)
				{
					neurons.Add(nextID, new NeuronSigmoidN(mousePoint, 2, 0.04, 0.8, 0, false));
					nextID++;
					updatePanelNetEditorAutoscrollMinSize();
				}
			}
			else if(menuItemEditorNL.Checked == true)
			{
				// A click on free canvas drops a pending connection.
				if(nKey == -1)
					bFirstNeuronLink = true;
				else if(bFirstNeuronLink)
				{
					firstNeuronLink = nKey;
					bFirstNeuronLink = false;
				}
				else
				{
					// The second neuron takes the first one's output, as "c:" lines read it.
					secondNeuronLink = nKey;
					Neuron second = (Neuron)neurons[secondNeuronLink];
					if(!second.weights.ContainsKey(firstNeuronLink))
						second.weights.Add(firstNeuronLink, new Weight());
					bFirstNeuronLink = true;
				}
			}
			else if(menuItemEditorSN.Checked == true && nKey != -1)
			{
				actNeuron = nKey;
				bMoving = true;
				nXbefore = mousePoint.X;
				nYbefore = mousePoint.Y;
			}
			panelNetEditor.Invalidate();
		}

		private void panelNetEditor_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			mousePoint = new Point(e.X - panelNetEditor.AutoScrollPosition.X, e.Y - panelNetEditor.AutoScrollPosition.Y);
			if(bMoving)
			{
				((Neuron)neurons[actNeuron]).moveBy(new Point(mousePoint.X - nXbefore, mousePoint.Y - nYbefore));
				nXbefore = mousePoint.X;
				nYbefore = mousePoint.Y;
				updatePanelNetEditorAutoscrollMinSize();
				updatePanelNetEditorAutoScrollPosition(((Neuron)neurons[actNeuron]).point);
				panelNetEditor.Invalidate();
			}
			// the line to the mouse follows it while a connection is pending
			else if(bFirstNeuronLink == false)
				panelNetEditor.Invalidate();
		}
	}
}
